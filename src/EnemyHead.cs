using UnityEngine;

/// <summary>
/// The enemy side's twin of PlayerHead: it rests at x 9 and moves by the enemies' share of the
/// total HP, mirrored.
/// </summary>
public class EnemyHead : MonoBehaviour
{
    public Transform myTransform;

    private float targetX;

    private void Awake()
    {
        myTransform = transform;
    }

    private void Update()
    {
        var targetPosition = new Vector2(FightManager.Instance.StartFight ? targetX : myTransform.position.x, GameManager.GetCurrentY(myTransform, 0.3f));

        if (Vector2.Distance(myTransform.position, targetPosition) >= 0.1f)
        {
            var lerpSpeed = FightManager.Instance.StartFight ? 1f : 6f;
            myTransform.position = Vector2.Lerp(myTransform.position, targetPosition, Time.deltaTime * lerpSpeed);
        }
    }

    public void SetX(float share)
    {
        // Example: 0 gives 9.75, just under 0.5 about 9.38, and 0.5 gives 7.75.
        targetX = (share < .5f) ? 9f + .75f * (1 - share) : 9f - 2.5f * share;
    }
}

/*
 * Eases this object toward a target each frame: Y from GameManager.GetCurrentY, X from SetX only
 * once a fight has started.
 */
using UnityEngine;

public class PlayerHead : MonoBehaviour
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

        // Moves only while 0.1 units or more from the target.
        if (Vector2.Distance(myTransform.position, targetPosition) >= 0.1f)
        {
            // Follows slower during a fight.
            var lerpSpeed = FightManager.Instance.StartFight ? 1f : 6f;
            myTransform.position = Vector2.Lerp(myTransform.position, targetPosition, Time.deltaTime * lerpSpeed);
        }
    }

    public void SetX(float percentage)
    {
        // For example, 0.2 gives 3.5 - 0.75 * 0.8 = 2.9, and 0.8 gives 3.5 + 2.5 * 0.8 = 5.5.
        var startPos = (percentage < .5f) ? 3.5f - .75f * (1 - percentage) : 3.5f + 2.5f * (percentage);
        targetX = startPos;
    }
}

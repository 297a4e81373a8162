/*
 * Runs a four-step first-play tutorial and remembers its completion in ObscuredPrefs. Awake loads
 * the completion flag. Start hides every panel, then either begins step 0 or tells SkillManager
 * that the tutorial is already done. DoTutorial switches steps, and OnCompleteTutorial saves the
 * flag, re-enables input and hides the panels.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    public static TutorialManager Instance;
    public RectTransform[] TutorialChilds;
    public TutorialSteps CurrentSteps;

    [HideInInspector]
    public bool CompleteTutorial;
    public RectTransform HideToggleOnTutorial;

    [Header("Tuto _ 1")]
    public RectTransform Tutorial_1_Panel;
    public Text Tutohand_1_Text;

    [Header("Tuto _ 2")]
    public RectTransform Tutorial_2_Panel;

    [Header("Tuto _ 3")]
    public RectTransform Tutorial_3_Panel;

    [Header("Tuto _ 4")]
    public RectTransform Tutorial_4_Panel;

    string[] Tutohand_1_Texts = new string[]
    {
        "TOUCH AND GET U-GA!" ,
        "GOOD JOB! \n GET 2 MORE U-GA",
        "GREAT! GET 1 MORE U-GA"
    };

    string DB_CompleteTutorial = "CompleteTutorial";

    public int CurrentSpawnedCount = 0;
    private int defaultIndex = 0;

    private void Awake()
    {
        Instance = this;

        // A missing key counts as not completed.
        CompleteTutorial = ObscuredPrefs.HasKey(DB_CompleteTutorial) ? ObscuredPrefs.GetBool(DB_CompleteTutorial) : false;
    }
    void Start()
    {
        Init();

        if (CompleteTutorial == false)
        {
            DoTutorial(0);
        }
        else
            SkillManager.Instance.OnCompleteTutorial();
    }

    void OnApplicationQuit()
    {
        // Quitting mid-tutorial marks it complete, so it will not run again on the next launch.
        if(!CompleteTutorial)
        {
            OnCompleteTutorial();
        }
    }

    void Init()
    {
        HideToggleOnTutorial.gameObject.SetActive(false);
        Tutorial_1_Panel.gameObject.SetActive(false);
        Tutorial_2_Panel.gameObject.SetActive(false);
        Tutorial_3_Panel.gameObject.SetActive(false);
        Tutorial_4_Panel.gameObject.SetActive(false);
    }
    public void DoTutorial(int index)
    {
        for (int i = 0; i < TutorialChilds.Length; i++)
        {
            // Only the child matching index stays active; an index past the end hides them all.
            TutorialChilds[i].gameObject.SetActive(i.Equals(index));
        }

        // Input stays blocked through every step until OnCompleteTutorial clears the flag.
        UIManager.Instance.AntiKeyDown = true;
        HideToggleOnTutorial.gameObject.SetActive(true);

        switch (index)
        {
            case 0:
                CurrentSpawnedCount = 0;
                SkillManager.Instance.OnStartTutorial();
                CurrentSteps = TutorialSteps.STEP_1;
                // Step 0 pauses game time, and step 1 sets it back to 1.
                Time.timeScale = 0;
                defaultIndex = 0;
                Tutorial_1_Panel.gameObject.SetActive(true);
                // The first call shows text 0 and sets CurrentSpawnedCount to 1.
                Tuto_1_OnNextSteps();
                break;
            case 1:
                CurrentSteps = TutorialSteps.STEP_2;
                Time.timeScale = 1;
                Tutorial_1_Panel.gameObject.SetActive(false);
                Tutorial_2_Panel.gameObject.SetActive(true);
                break;
            case 2:
                CurrentSteps = TutorialSteps.STEP_3;
                Tutorial_2_Panel.gameObject.SetActive(false);
                Tutorial_3_Panel.gameObject.SetActive(true);
                break;
            case 3:
                CurrentSteps = TutorialSteps.STEP_4;
                Tutorial_3_Panel.gameObject.SetActive(false);
                Tutorial_4_Panel.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    public void OnCompleteTutorial()
    {
        ObscuredPrefs.SetBool(DB_CompleteTutorial, true);
        CompleteTutorial = true;

        UIManager.Instance.AntiKeyDown = false;
        Init();
        HideToggleOnTutorial.gameObject.SetActive(false);
        SkillManager.Instance.OnCompleteTutorial();
    }

    public void Tuto_1_OnNextSteps()
    {
        Tutohand_1_Text.text = Tutohand_1_Texts[defaultIndex];
        defaultIndex++;
        CurrentSpawnedCount ++;
        // Calls one to three show texts 0, 1 and 2; any further call repeats text 2 while the
        // count keeps rising.
        if (defaultIndex > Tutohand_1_Texts.Length - 1)
        {
            defaultIndex = Tutohand_1_Texts.Length - 1;
        }
    }
}

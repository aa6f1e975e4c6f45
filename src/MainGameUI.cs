/*
 * Runs the main play screen. Awake, which runs only once because of isAwaked, rebuilds two static
 * tables: the top-grid cells keyed by child name, and the three bottom raycast images whose press
 * events forward the pressed object through itemOnDown. Active calls Init, which resets the score
 * text, reads the saved best, asks createItems for new pieces and destroys pieces left on the top
 * grid. It then hides the separate "UICanvas". Hide starts the close animation and, half a second
 * later, calls the base Hide and shows "UICanvas" again.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XFramework;

public class MainGameUI : BaseUI
{
    /// <summary>
    /// Other code reads this static table. Keys are the names of TopGrid's children.
    /// </summary>
    public static Dictionary<string, Transform> chipGridsDic = new Dictionary<string, Transform>();
    public static List<Image> RaycastImages = new List<Image>();
    private Text currentScore;
    private Text totalScore;
    private Transform bottomGrid;
    private Transform topGrid;
    private Button timeOutBtn;

    private Animator animator;
    private Canvas cameraCanvas;
    private Canvas uiCanvas;

    public static LineUpManager.FunWithGameObject itemOnDown;
    public static LineUpManager.FunWithNoPara createItems;
    public static LineUpManager.FunWithNoPara timeOutBtnOnclick;

    public Transform noMoreMovesImage;


    public override void Awake()
    {
        if (isAwaked)
        {
            return;
        }
        base.Awake();
        // Both static collections are replaced with new empty ones rather than appended to, so
        // each Awake rebuilds them from this instance's children alone.
        RaycastImages = new List<Image>();
        chipGridsDic = new Dictionary<string, Transform>();
        cameraCanvas = GameObject.Find("UICanvasCamera").GetComponent<Canvas>();
        uiCanvas = GameObject.Find("UICanvas").GetComponent<Canvas>();
        animator = transform.GetComponent<Animator>();
        currentScore = transform.Find("CurrentScore").GetComponent<Text>();
        totalScore = transform.Find("TotalScore").GetComponent<Text>();
        bottomGrid = transform.Find("BottomGrid");
        topGrid = transform.Find("TopGrid");
        timeOutBtn = transform.Find("TimeOutBtn").GetComponent<Button>();
        timeOutBtn.onClick.AddListener(TimeOutBtnOnclick);
        noMoreMovesImage= transform.Find("NoMoreMoves");
        for (int i = 0; i < topGrid.childCount; i++)
        {
            // The assignment uses the indexer, so if two cells share a name, the later child
            // replaces the earlier one instead of throwing.
            chipGridsDic[topGrid.GetChild(i).name] = topGrid.GetChild(i);
        }
        // Exactly three images are expected, named RaycastImage0, RaycastImage1 and RaycastImage2;
        // a missing one makes Find return null, and GetComponent then throws.
        for (int i = 0; i < 3; i++)
        {
            Image image = bottomGrid.Find("RaycastImage" + i).GetComponent<Image>();
            RaycastImages.Add(image);
            // onDown is assigned with = rather than +=, so this replaces any handler already set
            // on that listener.
            EventTriggerListener.Get(image.gameObject).onDown = RaycastImageOnDown;
        }
        Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
        foreach (Renderer re in renderers)
        {
            Debug.Log("render = "+re.sortingOrder);
        }
    }

    public void Init()
    {
        currentScore.text = "0";
        // The best score is stored under the key "totalScore1010"; when the key is absent, the
        // default of 0 is shown.
        totalScore.text = XSingleton<RecordMgr>.Instance.ReadIntConfig("totalScore1010", 0).ToString();
        CreateBottomItems();
        DestroyTopChild();
    }

    /// <summary>
    /// 摧毁未放置在格子上的棋子
    /// </summary>
    public void DestroyTopChild()
    {
        // The keys are copied to a list first, so the loop walks a fixed snapshot of the
        // dictionary.
        List<string> chipsList = new List<string>(chipGridsDic.Keys);
        for (int i = 0; i < chipsList.Count; i++)
        {
            Transform trans;
            if (chipGridsDic.TryGetValue(chipsList[i], out trans))
            {
                // Destroy is deferred until the end of the frame, so childCount and GetChild(j)
                // stay stable inside this loop and every child gets its particle and its destroy
                // call.
                for (int j = 0; j < trans.childCount; j++)
                {
                    TimeManager.Instance.StartCoroutine(LineUpManager.Instance.AddParticleForChip(trans.GetChild(j), LineUpManager.Instance.destroyParticle));
                    GameObject.Destroy(trans.GetChild(j).gameObject);
                }
            }
        }
    }

    public void UpdateScore(int currentScore, int totalScore)
    {
        this.currentScore.text = currentScore.ToString();
        this.totalScore.text = totalScore.ToString();
    }

    public override void Refresh(object data)
    {
        base.Refresh(data);
    }

    public void CreateBottomItems()
    {
        if(createItems != null)
        {
            createItems.Invoke();
        }
       
    }

    public void RaycastImageOnDown(GameObject go)
    {
        if (itemOnDown != null)
        {
            itemOnDown.Invoke(go);
        }
    }

    private void TimeOutBtnOnclick()
    {
        XFramework.XMonoSingleton<SpeakerMgr>.Instance.PlayEffectBtn();
        if (timeOutBtnOnclick != null)
        {
            timeOutBtnOnclick.Invoke();
        }
    }

    public override void Active()
    {
        base.Active();
        Init();
        // The other canvas is hidden while this screen is active; OnHide turns it back on after
        // the close animation.
        uiCanvas.gameObject.SetActive(false);
        // aimStatus 0 selects the open animation state; Hide sets it to 1 for closing.
        animator.SetInteger("aimStatus", 0);
    }
    
    public override void Hide()
    {
        animator.SetInteger("aimStatus", 1);
        // The base Hide is put off by 0.5 s so the close animation can play; the screen stays
        // active until then.
        TimeManager.Instance.StartCoroutine(OnHide());
    }

    private IEnumerator OnHide()
    {
        yield return new WaitForSeconds(0.5f);
        base.Hide();
        uiCanvas.gameObject.SetActive(true);
    }
}

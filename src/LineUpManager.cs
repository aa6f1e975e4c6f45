/*
 * Runs a block-placement game on a 10 by 10 grid of cells named "Image" plus row and column
 * digits, held in MainGameUI.chipGridsDic. Static events raised by MainGameUI, PauseUI and
 * GameOverUI drive it: pressing a bottom slot selects a piece, Update drags it each frame and, on
 * release, either drops its chips into the cells under them or sends the piece back. A successful
 * drop refills the three slots once all are empty, clears full rows and columns, adds score, and
 * then checks whether any remaining piece still fits, starting the game-over flow if none does.
 * Grid bounds are measured once, after the main screen is first shown.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XFramework;

/// <summary>
/// 游戏管理器：负责游戏的格子生成，拼图的生成，游戏规则逻辑处理
/// </summary>
public class LineUpManager : MonoBehaviour
{
    /// <summary>
    /// Template instantiated once per cleared chip and tinted to that chip's colour.
    /// </summary>
    public ParticleSystem destroyParticle;
    // 当前游戏画布与相机
    private Canvas cameraCanvas;
    /// <summary>
    /// Set false after the first round, so grid bounds and the best score are read only once per
    /// manager.
    /// </summary>
    private bool needInit = true;

    // 当前分数与总分数
    private int currentScore;
    /// <summary>
    /// Best score, loaded from the "totalScore1010" record and written back whenever the current
    /// score passes it.
    /// </summary>
    private int totalScore;

    // 拖拽物体，用于接收moveItemOnDown事件
    private Transform targetItem;
    /// <summary>
    /// Slot the piece was taken from. It is captured on the first drag frame, before the piece
    /// moves to the popup root, so GoBack can return it.
    /// </summary>
    private Transform targetItemParent;

    //格子的矩形区域  minX,maxX,minY,maxY,unitX,unitY  需要关闭格子的RaycastTarget，并勾选格子下那个RaycastTarget ==》GridRaycastTarget
    private float maxY, minY, maxX, minX, unitY, unitX;
    /// <summary>
    /// Chips removed by the latest clear. The list is kept until the next clear, so PutDown's
    /// cleanup can skip chips whose effect is still running.
    /// </summary>
    private List<Transform> detectionList = new List<Transform>();



    //当前正在使用UI
    private BaseUI mainUI;
    private PauseUI pauseUI;

    //代理方法
    public delegate void FunWithGameObject(GameObject go);
    public delegate void FunWithNoPara();

    //单例
    private static LineUpManager _instance;
    #region 初始化
    public static LineUpManager Instance { get { return _instance; } }

    /// <summary>
    /// Handlers attach to static events on the screen classes, so they fire whichever screen
    /// instance raises them; OnDestroy takes them off again.
    /// </summary>
    void Awake()
    {
        // The last instance to wake becomes Instance. The canvas is found by object name, and its
        // camera is used for every screen-to-UI conversion.
        _instance = this;
        cameraCanvas = GameObject.Find("UICanvasCamera").GetComponent<Canvas>();
        //订阅代理事件
        MainGameUI.itemOnDown += OnItemOnDown;
        MainGameUI.createItems += CreateBottomItems;
        MainGameUI.timeOutBtnOnclick += TimeOutBtnOnclick;

        PauseUI.goOnBtnOnclick += GoOnBtnOnclick;
        PauseUI.rePlayBtnOnclick += RePlayBtnOnclick;
        PauseUI.exitBtnOnclick += ExitBtnOnclick;
        PauseUI.soundBtnOnclick += SoundBtnOnclick;

        GameOverUI.playBtnOnclick += GoPlayBtnOnclick;
        GameOverUI.soundBtnOnclick += GoSoundBtnOnclick;
        GameOverUI.backBtnOnclick += GoBackBtnOnclick;
        GameOverUI.rankBtnOnclick += GoRankBtnOnclick;
        GameOverUI.rateBtnOnclick += GoRateBtnOnclick;
        GameOverUI.onActive += GoOnActive;
    }

    void OnDestroy()
    {
        MainGameUI.itemOnDown -= OnItemOnDown;
        MainGameUI.createItems -= CreateBottomItems;
        MainGameUI.timeOutBtnOnclick -= TimeOutBtnOnclick;

        PauseUI.goOnBtnOnclick -= GoOnBtnOnclick;
        PauseUI.rePlayBtnOnclick -= RePlayBtnOnclick;
        PauseUI.exitBtnOnclick -= ExitBtnOnclick;
        PauseUI.soundBtnOnclick -= SoundBtnOnclick;

        GameOverUI.playBtnOnclick -= GoPlayBtnOnclick;
        GameOverUI.soundBtnOnclick -= GoSoundBtnOnclick;
        GameOverUI.backBtnOnclick -= GoBackBtnOnclick;
        GameOverUI.rankBtnOnclick -= GoRankBtnOnclick;
        GameOverUI.rateBtnOnclick -= GoRateBtnOnclick;
        GameOverUI.onActive -= GoOnActive;
    }

    void Start()
    {
    }

    public void OnStartGame()
    {
        // Starts the round after 0.6 seconds. Invoke looks the method up by its name string, so
        // renaming Start1010Game would silently stop the round from starting.
        Invoke("Start1010Game", 0.6f);
    }

    private void Start1010Game()
    {
        currentScore = 0;
        // init reads cell positions from MainGameUI.chipGridsDic, so the screen is shown first.
        UIManager.Show("MainGameUI");
        //不需要在初始化一次
        if (needInit)
        {
            init();
            needInit = false;
        }
    }

    private void init()
    {
        // Row 0 is the top row. Bounds come from the top-left cell Image00 and the bottom-right
        // cell Image99 plus half their size, and unitY and unitX are the gaps between neighbouring
        // cell centres. Example: Image00 centred at y 450 with height 100 gives maxY 500, and
        // Image10 at y 350 gives unitY 100.
        totalScore = XSingleton<RecordMgr>.Instance.ReadIntConfig("totalScore1010", 0);
        maxY = MainGameUI.chipGridsDic["Image00"].localPosition.y + MainGameUI.chipGridsDic["Image00"].GetComponent<RectTransform>().sizeDelta.y / 2;
        minY = MainGameUI.chipGridsDic["Image99"].localPosition.y - MainGameUI.chipGridsDic["Image99"].GetComponent<RectTransform>().sizeDelta.y / 2;
        maxX = MainGameUI.chipGridsDic["Image99"].localPosition.x + MainGameUI.chipGridsDic["Image99"].GetComponent<RectTransform>().sizeDelta.x / 2;
        minX = MainGameUI.chipGridsDic["Image00"].localPosition.x - MainGameUI.chipGridsDic["Image00"].GetComponent<RectTransform>().sizeDelta.x / 2;
        unitY = MainGameUI.chipGridsDic["Image00"].localPosition.y - MainGameUI.chipGridsDic["Image10"].localPosition.y;
        unitX = MainGameUI.chipGridsDic["Image01"].localPosition.x - MainGameUI.chipGridsDic["Image00"].localPosition.x;

        // Cached so Update can check that the main screen is active before it handles Escape.
        mainUI = UIManager.allUIDatas["MainGameUI"];
    }
    #endregion

    void Update()
    {
        // While a piece is held, it follows the pointer every frame, and releasing mouse button 0
        // ends the drag.
        if (targetItem != null)
        {
            DragItem();
            if (Input.GetMouseButtonUp(0))
            {
                if (DetectionDown(targetItem))
                {
                    // The order matters. Chips go into their cells first, so the line check sees
                    // them, and the slots are refilled before the later fit check.
                    PutDown();//放置
                    TryCreateItems();//产生新的拼图 不在和当前拼图是否为空无关
                    EliminateDetection();//检测消除 
                    // SetParent takes effect at once, so the cleared cells are already empty for
                    // the fit check, even though the chips are destroyed only when their effect
                    // finishes.
                    for (int i = 0; i < detectionList.Count; i++)
                    {
                        detectionList[i].SetParent(UIManager.GetPopRoot);
                    }
                    // Even with zero delay the coroutine yields first, so the fit check runs on a
                    // later frame, after this frame's deferred Destroy calls.
                    StartCoroutine(TryGameOverWaitTime(0f));
                }
                else
                {
                    GoBack();
                }
                // Both fields are cleared whatever the outcome, so the next press starts a fresh
                // drag.
                targetItemParent = null;
                targetItem = null;
            }
        }
        // Escape opens the pause screen when the game is not paused and closes it when it is.
        if (Input.GetKeyDown(KeyCode.Escape) && mainUI != null && mainUI.isActive())
        {
            if (pauseUI == null || pauseUI.isPause == false)
            {
                TimeOutBtnOnclick();
            }
            else if (pauseUI != null && pauseUI.isActive() && pauseUI.isPause == true)
            {
                pauseUI.Hide();
            }
        }
    }
    /// <summary>
    /// Children are copied out first because PutDownInGrid reparents each chip, which would shift
    /// the indices of a loop over targetItem itself.
    /// </summary>
    private void PutDown()
    {
        List<Transform> childs = new List<Transform>();
        for (int i = 0; i < targetItem.childCount; i++)
        {
            childs.Add(targetItem.GetChild(i));
        }
        for (int i = 0; i < childs.Count; i++)
        {
            PutDownInGrid(childs[i], GridOfChip(childs[i]));
        }
        // Destroy is deferred to the end of the frame, so childCount stays fixed and the loop
        // reaches every child, including the emptied piece. Chips of the last clear are kept: they
        // still wait there for their effect, which destroys them.
        for (int i = 0; i < UIManager.GetPopRoot.childCount; i++)
        {
            if (detectionList.Contains(UIManager.GetPopRoot.GetChild(i)))
            {
                continue;
            }
            GameObject.Destroy(UIManager.GetPopRoot.GetChild(i).gameObject);
        }
        SpeakerMgr.Instance.Play1010Down();
    }
    /// <summary>
    /// 把图片放在指定位置，并调整大小
    /// </summary>
    /// <param name="chip"></param>
    /// <param name="grid"></param>
    private void PutDownInGrid(Transform chip, Transform grid)
    {

        // Null means the chip is off the grid, and the chip is then left where it is.
        // DetectionDown has already rejected that case for real drops.
        if (grid == null)
        {
            return;
        }
        // Resets to the cell's scale and centre, undoing the 0.9 drag scale and the drag offset.
        chip.SetParent(grid);
        chip.localScale = Vector3.one;
        chip.localPosition = Vector3.zero;
    }
    /// <summary>
    /// 检测图片是否能放下
    /// </summary>
    /// <returns></returns>
    private bool DetectionDown(Transform item)
    {
        // A piece fits only if every chip lands inside the grid on an empty cell, and a single
        // miss rejects the whole piece. A piece with no chips passes.
        for (int i = 0; i < item.childCount; i++)
        {
            if (ChipCanDown(GridOfChip(item.GetChild(i))) == false)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 返回图片下对应的格子
    /// </summary>
    /// <param name="chip"></param>
    /// <returns></returns>
    private Transform GridOfChip(Transform chip)
    {
        // Converts the chip centre to canvas coordinates and turns its distance from the top-left
        // corner into a cell index. Example: maxY 500, unitY 100 and pos.y 320 give row (int)1.8 =
        // 1; minX -500, unitX 100 and pos.x -260 give col 2, so the key is Image12. A point
        // exactly on the bottom or right edge gives index 10, whose key is not in the dictionary,
        // so an error is logged and null is returned.
        Transform temp;
        Vector2 pos = WorldToUIPoint(chip.transform);
        if (maxY < pos.y || maxX < pos.x || minX > pos.x || minY > pos.y)
        {
            return null;
        }
        int row = (int)((maxY - pos.y) / unitY);
        int col = (int)((pos.x - minX) / unitX);
        if (MainGameUI.chipGridsDic.TryGetValue("Image" + row + col, out temp))
        {
            return temp;
        }
        else
        {
            Debug.LogError("chipGridsDic not have this key = " + "Image" + row + col);
            return null;
        }
    }
    /// <summary>
    /// 判断格子是否有块
    /// </summary>
    /// <param name="grid"></param>
    /// <returns></returns>
    private bool ChipCanDown(Transform grid)
    {
        // A cell is free only when it exists and holds no children; any child counts as occupied.
        if (grid == null)
        {
            return false;
        }
        if (grid.childCount > 0)
        {
            return false;
        }
        return true;
    }



    /// <summary>
    /// 更新拖拽物体
    /// </summary>
    private void DragItem()
    {
        // The pointer position is converted into the local space of the object named NormalRoot,
        // which is found again every frame. The piece is then placed 120 units above that point so
        // the pointer does not cover it.
        Vector2 pos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GameObject.Find("NormalRoot").transform as RectTransform, Input.mousePosition, cameraCanvas.worldCamera, out pos);
        if (targetItemParent == null)
        {
            targetItemParent = targetItem.parent;
        }
        targetItem.SetParent(UIManager.GetPopRoot);
        RectTransform item = targetItem as RectTransform;
        item.anchoredPosition = pos;
        item.anchoredPosition = new Vector2(pos.x, pos.y + 120);
    }
    /// <summary>
    /// 拖拽失败返回原来位置
    /// </summary>
    private void GoBack()
    {
        // Does nothing if the piece was pressed but never dragged, since no parent was recorded.
        // Otherwise it restores the slot parent, the 0.6 slot scale and full chip scale.
        if (targetItemParent == null)
        {
            return;
        }
        targetItem.SetParent(targetItemParent);
        targetItem.localPosition = Vector3.zero;
        ChangeChipScale(targetItem, 1);
        targetItem.localScale = new Vector3(0.6f, 0.6f, 1);

    }
    /// <summary>
    /// 在底部按钮按下的事件--修改颜色
    /// </summary>
    /// <param name="go"></param>
    private void OnItemOnDown(GameObject go)
    {
        // Pressing a slot with no piece is ignored. The slot's first child is the piece; it is
        // shown at full size while its chips shrink to 0.9, leaving gaps between them while
        // dragging.
        if (go == null)
        {
            return;
        }
        if (go.transform.childCount == 0)
        {
            return;
        }
        targetItem = go.transform.GetChild(0);
        targetItem.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        ChangeChipScale(targetItem, 0.9f);
    }
    /// <summary>
    /// 修改子体大小
    /// </summary>
    /// <param name="tran"></param>
    /// <param name="scale"></param>
    private void ChangeChipScale(Transform tran, float scale, float time = 0.1f)
    {
        // Tweens only direct children, over time seconds, so callers that change the piece's own
        // scale do so separately.
        for (int i = 0; i < tran.childCount; i++)
        {
            tran.GetChild(i).DOScale(new Vector3(scale, scale, 1), time);
        }
    }

    /// <summary>
    /// 消除检测
    /// </summary>
    private void EliminateDetection()
    {
        // Rows are scanned with key "Image"+i+j and columns with "Image"+j+i. A chip at the
        // crossing of a full row and a full column is added twice, once for each line.
        detectionList.Clear();
        for (int i = 0; i < 10; i++)
        {
            bool lineTrue = true;
            for (int j = 0; j < 10; j++)
            {
                if (MainGameUI.chipGridsDic["Image" + i + j].childCount == 0)
                {

                    lineTrue = false;
                }
            }
            if (lineTrue)
            {
                for (int j = 0; j < 10; j++)
                {
                    detectionList.Add(MainGameUI.chipGridsDic["Image" + i + j].transform.GetChild(0).transform);
                }
            }
            
        }
        for (int i = 0; i < 10; i++)
        {
            bool colTrue = true;
            for (int j = 0; j < 10; j++)
            {
                if (MainGameUI.chipGridsDic["Image" + j + i].childCount == 0)
                {

                    colTrue = false;
                }
            }
            if (colTrue)
            {
                for (int j = 0; j < 10; j++)
                {
                    detectionList.Add(MainGameUI.chipGridsDic["Image" + j + i].transform.GetChild(0).transform);
                }
            }

        }

        // Score depends on the list length, including such doubles. One line (10 chips) scores 10,
        // two lines (20) score 30, three score 50, four score 80, and five or more score 120.
        if (detectionList.Count > 0)
        {
            DealwithDetection(detectionList);

            int score = 10;
            if (detectionList.Count > 40)
            {
                score = 120;
            }
            else if (detectionList.Count > 30)
            {
                score = 80;
            }
            else if (detectionList.Count > 20)
            {
                score = 50;
            }
            else if (detectionList.Count > 10)
            {
                score = 30;
            }
            UpdateScore(score);
        }

    }
    /// <summary>
    /// 回收更新逻辑
    /// </summary>
    /// <param name="detList"></param>
    private void DealwithDetection(List<Transform> detList)
    {
        // Runs during the drop frame, while the emptied piece still exists because Destroy is
        // deferred, so its local position can serve as the drop point.
        SpeakerMgr.Instance.Play1010Detection();
        Vector3 lastPos = targetItem.localPosition;
        // Chips closer to the drop point come first, so the clear ripples outward. At 0.02 seconds
        // per place, ten chips all start within 0.18 seconds.
        detList.Sort((x, y) =>
        {
            if (Vector2.Distance(x.parent.localPosition, lastPos) >= Vector2.Distance(y.parent.localPosition, lastPos))
            {
                return 1;
            }
            return -1;
        });

        for (int i = 0; i < detList.Count; i++)
        {
            StartCoroutine(DetectionShow(detList[i], destroyParticle, 0.02f * i));
        }

    }
    /// <summary>
    /// 消除特效 
    /// </summary>
    /// <param name="chip"></param>
    /// <returns></returns>
    private IEnumerator DetectionShow(Transform chip, ParticleSystem particle, float waitTime)
    {
        // Position and colour are read before the wait. The chip then shrinks to half size over
        // 0.1 seconds, and only when that tween ends is the tinted particle spawned and the chip
        // destroyed.
        Vector3 chipPosition = chip.position;
        Color chipColor = chip.GetComponent<UnityEngine.UI.Image>().color;
        yield return new WaitForSeconds(waitTime);
        chip.DOScale(0.5f, 0.1f).onComplete = () =>
        {
            ParticleSystem go = GameObject.Instantiate(particle);
            var pm = go.main;
            pm.startColor = new ParticleSystem.MinMaxGradient(chipColor);
            go.transform.position = chipPosition;
            GameObject.Destroy(chip.gameObject);
        };
    }

    /// <summary>
    /// 特效
    /// </summary>
    /// <param name="destroyParticle"></param>
    /// <returns></returns>
    public IEnumerator AddParticleForChip(Transform chip, ParticleSystem particle)
    {
        // Spawns a particle tinted like the chip after a random delay of up to half a second, and
        // leaves the chip itself in place.
        float waitTime = UnityEngine.Random.Range(0, 0.5f);
        Vector3 chipPosition = chip.position;
        Color chipColor = chip.GetComponent<UnityEngine.UI.Image>().color;
        yield return new WaitForSeconds(waitTime);
        ParticleSystem go = GameObject.Instantiate(particle);
        var pm = go.main;
        pm.startColor = new ParticleSystem.MinMaxGradient(chipColor);
        go.transform.position = chipPosition;
    }


    /// <summary>
    /// 产生底部拼图判断
    /// </summary>
    public void TryCreateItems()
    {
        // New pieces are dealt only when all three slots are empty, so pieces left in slots carry
        // over between drops.
        bool flag = true;
        for (int i = 0; i < 3; i++)
        {
            if (MainGameUI.RaycastImages[i].transform.childCount != 0)
            {
                flag = false;
            }
        }
        if (flag)
        {
            CreateBottomItems();
        }
    }


    /// <summary>
    /// 产生底部拼图
    /// </summary>
    public void CreateBottomItems()
    {
        // Any piece still in a slot is destroyed first, at frame end, before the new one is added.
        // Each slot draws its own random prefab name from the pool GameData gives for the current
        // score. Pieces sit at 0.6 scale, and their chips grow from 0.1 to full size over 0.4
        // seconds.
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < MainGameUI.RaycastImages[i].transform.childCount; j++)
            {
                GameObject.Destroy(MainGameUI.RaycastImages[i].transform.GetChild(j).gameObject);
            }
        }
        for (int i = 0; i < 3; i++)
        {
            string[] array = GameData.GetDifficultyByScore(currentScore);//难度
            int index = UnityEngine.Random.Range(0, array.Length);
            GameObject go = UIManager.InstantiatePrefab(array[index]);
            go.transform.SetParent(MainGameUI.RaycastImages[i].transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            for (int j = 0; j < go.transform.childCount; j++)
            {
                go.transform.GetChild(j).localScale = new Vector3(0.1f, 0.1f, 1);
                go.transform.GetChild(j).DOScale(new Vector3(1, 1, 1), 0.4f);
            }

        }


    }

    public void TimeOutBtnOnclick()
    {
        // The reference is kept so Update's Escape handling can read its pause state.
        UIManager.Show("PauseUI");
        pauseUI = UIManager.allUIDatas["PauseUI"] as PauseUI;
    }
    #region 游戏胜负判断
    /// <summary>
    /// 判定负的情况
    /// </summary>
    /// <returns></returns>
    /// 
    IEnumerator TryGameOverWaitTime(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (TryGameOver() == false)
        {
            // No piece fits anywhere, so the loss banner plays and a fail event is reported
            // through PluginMgr.
            showNoMoreMovesImage();
            PluginMgr.Instance.UmengAnalyse("UMID_LINEUP", "MSFailLevel");
        }
    }
    /// <summary>
    /// Tries each slot piece at full scale against all 100 cells, placing it so its child named
    /// Image0 sits on the cell. The local offset is multiplied by the canvas scale to turn it into
    /// world units, so every piece needs a child named Image0. Position and scale are restored
    /// before returning, whether or not a fit was found. With no piece in any slot, the method
    /// returns false.
    /// </summary>
    private bool TryGameOver()
    {
        //先每一个是否有去位置，如果能放下就开启，如果每一个位置都放不下就返回false.
        List<Transform> itemList = new List<Transform>();
        for (int i = 0; i < MainGameUI.RaycastImages.Count; i++)
        {
            for (int j = 0; j < MainGameUI.RaycastImages[i].transform.childCount; j++)
            {
                itemList.Add(MainGameUI.RaycastImages[i].transform.GetChild(j));
            }
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            Vector3 itemPos = itemList[i].position;
            Vector3 itemScale = itemList[i].localScale;
            itemList[i].localScale = Vector3.one;
            for (int j = 0; j < 10; j++)
            {
                for (int k = 0; k < 10; k++)
                {
                    itemList[i].position = MainGameUI.chipGridsDic["Image" + j + k].position - itemList[i].Find("Image0").localPosition * cameraCanvas.transform.localScale.x;
                    if (DetectionDown(itemList[i]))
                    {
                        itemList[i].position = itemPos;
                        itemList[i].localScale = itemScale;
                        return true;
                    }

                }
            }
            itemList[i].position = itemPos;
            itemList[i].localScale = itemScale;
        }
        return false;

    }
    #endregion


    /// <summary>
    /// 更新分数
    /// </summary>
    /// <param name="addScore"></param>
    private void UpdateScore(int addScore)
    {
        // The best score is saved as soon as the current score passes it, not at game end. The
        // displayed values are refreshed only if MainGameUI is registered.
        currentScore += addScore;
        if (currentScore > totalScore)
        {
            totalScore = currentScore;
            XSingleton<RecordMgr>.Instance.WriteIntConfig("totalScore1010", totalScore);
        }
        BaseUI itemUI;
        if (UIManager.allUIDatas.TryGetValue("MainGameUI", out itemUI))
        {
            (itemUI as MainGameUI).UpdateScore(currentScore, totalScore);
        }
    }

    /// <summary>
    /// 将世界坐标转化为UI坐标
    /// </summary>
    /// <param name="worldGo"></param>
    /// <returns></returns>
    public Vector2 WorldToUIPoint(Transform worldGo)
    {
        // Projects the point through the canvas camera to screen space, then back into the canvas
        // rectangle's local space.
        Vector2 screenPos = cameraCanvas.worldCamera.WorldToScreenPoint(worldGo.transform.position);
        Vector2 UIPoint;
        RectTransform canvasRectTransform = cameraCanvas.transform as RectTransform;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRectTransform,
           screenPos,
            cameraCanvas.worldCamera,
            out UIPoint);

        return UIPoint;
    }

    /// <summary>
    /// 展示无法再放的字
    /// </summary>
    private void showNoMoreMovesImage()
    {
        // The banner starts at y 800 and drops to 160 over 0.5 seconds. A one-second scale tween
        // to 1 then keeps it on screen before it hides and GameOverUI is shown. If MainGameUI is
        // not registered, only the sound plays.
        SpeakerMgr.Instance.Play1010Lose();
        BaseUI mainGame;

        if (UIManager.allUIDatas.TryGetValue("MainGameUI", out mainGame))
        {
            MainGameUI mui = mainGame as MainGameUI;
            mui.noMoreMovesImage.localPosition = new Vector3(mui.noMoreMovesImage.localPosition.x, 800, mui.noMoreMovesImage.localPosition.z);
            mui.noMoreMovesImage.gameObject.SetActive(true);
            mui.noMoreMovesImage.DOLocalMoveY(160, 0.5f).SetEase(Ease.OutBack).onComplete = () =>
              {
                  mui.noMoreMovesImage.DOScale(1, 1).SetEase(Ease.OutBack).onComplete = () =>
                {
                    mui.noMoreMovesImage.gameObject.SetActive(false);
                    UIManager.Show("GameOverUI");
                };
              };
        }


    }
    #region 事件分发
    /// <summary>
    /// 暂停事件分发
    /// </summary>
    private void GoOnBtnOnclick()
    {
        UIManager.Hide("PauseUI");
    }
    private void RePlayBtnOnclick()
    {
        // Resets the board through MainGameUI.Init, zeroes the score, then closes the pause
        // screen.
        BaseUI mainUI;
        if (UIManager.allUIDatas.TryGetValue("MainGameUI", out mainUI))
        {
            MainGameUI itemUI = mainUI as MainGameUI;
            itemUI.Init();
        }
        currentScore = 0;
        UIManager.Hide("PauseUI");
        PluginMgr.Instance.UmengAnalyse("UMID_LINEUP", "MSFinishLevel");

    }
    private void ExitBtnOnclick()
    {
        // Reports finishing the level, clears the main screen's top child, and leaves after a
        // short delay.
        PluginMgr.Instance.UmengAnalyse("UMID_LINEUP", "MSFinishLevel");
        BaseUI mainUI;
        if (UIManager.allUIDatas.TryGetValue("MainGameUI", out mainUI))
        {
            MainGameUI itemUI = mainUI as MainGameUI;
            itemUI.DestroyTopChild();
        }
        // A destroyed component compares equal to null in Unity and cannot start coroutines, so
        // the exit stops here in that case.
        if (this == null)
        {
            return;
        }
        StartCoroutine(OnExitBtnOnclick());


    }
    private IEnumerator OnExitBtnOnclick()
    {
        // Waits half a second before hiding the main screen and popping the mode layer.
        yield return new WaitForSeconds(0.5f);
        UIManager.Hide("MainGameUI");
        LayerMgr.Instance.PopLayer(LayerType.ModeLayer);
    }
    private void SoundBtnOnclick()
    {

    }
    /// <summary>
    /// 游戏结束事件分发
    /// </summary>
    private void GoOnActive()
    {
        // Runs when the game-over screen activates. It clears the main screen's top child and
        // passes the current and best scores to GameOverUI.
        BaseUI mainUI;
        if (UIManager.allUIDatas.TryGetValue("MainGameUI", out mainUI))
        {
            MainGameUI itemUI = mainUI as MainGameUI;
            itemUI.DestroyTopChild();
        }
        BaseUI gameOverUI;
        if (UIManager.allUIDatas.TryGetValue("GameOverUI", out gameOverUI))
        {
            GameOverUI itemUI = gameOverUI as GameOverUI;
            itemUI.Refresh(currentScore, totalScore);
        }

    }
    private void GoPlayBtnOnclick()
    {
        // Starts a new round from the game-over screen by resetting the board and score, then
        // reports a start event.
        UIManager.Hide("GameOverUI");
        BaseUI mainUI;
        if (UIManager.allUIDatas.TryGetValue("MainGameUI", out mainUI))
        {
            MainGameUI itemUI = mainUI as MainGameUI;
            itemUI.Init();
        }
        currentScore = 0;
        PluginMgr.Instance.UmengAnalyse("UMID_LINEUP", "MSStartLevel");
    }
    private void GoSoundBtnOnclick()
    {

    }
    private void GoBackBtnOnclick()
    {
        // Leaves the game the same way as the delayed exit, but immediately.
        UIManager.Hide("MainGameUI");
        LayerMgr.Instance.PopLayer(LayerType.ModeLayer);
    }
    private void GoRankBtnOnclick()
    {

    }

    private void GoRateBtnOnclick()
    {

    }
    #endregion
}

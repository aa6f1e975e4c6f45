/*
 * Tests UIManager screens after a Session has reached the mode layer. Show turns a name into a
 * BaseUI instance, instantiates its prefab under the root chosen by its UIType and registers it in
 * allUIDatas by name. Only Normal screens with DoNothing are pushed onto currentPageNodes. Screens
 * open and close with a short animation, so the tests wait before checking isActive. The later
 * tests cover HideOther, errors for unknown names, CreateItem, Destroy, DestroyAll and
 * ResourcesManager loading.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ScreenTests
    {
        /// <summary>
        /// Each test starts from a fresh game that has already moved from home to the mode layer.
        /// </summary>
        readonly Session session = Session.AtModes();

        string Printed(Action action)
        {
            int start = session.All.Length;
            action();
            return session.All.Substring(start);
        }

        static BaseUI Registered(BaseUI ui, string name)
        {
            // Pre-registering an instance with its prefab makes Show use this instance, with the
            // type and mode set by the test, instead of building a new one.
            ui.gameObject = UIManager.InstantiatePrefab(name);
            UIManager.allUIDatas.Add(name, ui);
            ui.name = name;
            return ui;
        }

        [Fact]
        public void ShowCreatesAScreenOnceUnderItsRootAndStacksIt()
        {
            var root = UIManager.GetNormalRoot;
            // The root is moved and scaled so the check below shows that the screen's own
            // placement is reset whatever the root's transform is.
            root.localPosition = new Vector3(100, 0, 0);
            root.localScale = new Vector3(2, 2, 1);
            UIManager.Show("GameOverUI");
            var ui = UIManager.allUIDatas["GameOverUI"];
            Assert.IsType<GameOverUI>(ui);
            Assert.Equal("GameOverUI", ui.name);
            Assert.Same(root, ui.transform.parent);
            var rt = (RectTransform)ui.transform;
            // After Show the screen is at anchored x 0, 1080 wide and scale 1.
            Assert.Equal((0f, 1080f, 1f), (rt.anchoredPosition.x, rt.sizeDelta.x, rt.localScale.x));
            // Awake runs during Show, but the screen only counts as active once its open animation
            // has run, hence the wait.
            Assert.True(ui.isAwaked);
            session.Run("wait 0.6");
            Assert.True(ui.isActive());

            // A second Show reuses the same instance and adds no second object or stack entry;
            // FindObjectsOfTypeAll also counts inactive objects.
            UIManager.Show("GameOverUI");
            Assert.Same(ui, UIManager.allUIDatas["GameOverUI"]);
            Assert.Single(UIManager.currentPageNodes);
            Assert.Single(Resources.FindObjectsOfTypeAll<Transform>(), t => t.name == "GameOverUI" && t.parent == root);
        }

        [Theory]
        [InlineData(UIType.Normal, UIMode.DoNothing, "NormalRoot", true)]
        [InlineData(UIType.Fixed, UIMode.DoNothing, "FixedRoot", false)]
        [InlineData(UIType.PopUp, UIMode.DoNothing, "PopupRoot", false)]
        [InlineData(UIType.None, UIMode.DoNothing, null, false)]
        [InlineData(UIType.Normal, UIMode.NoNeedBack, "NormalRoot", false)]
        [InlineData(UIType.Normal, UIMode.None, "NormalRoot", false)]
        public void StackedOrNotByTypeAndMode(UIType type, UIMode mode, string root, bool stacked)
        {
            var ui = Registered(new PauseUI { type = type, mode = mode }, "PauseUI");
            UIManager.Show("PauseUI");
            // A None-typed screen gets no parent, so the name is null through ?., yet it is still
            // shown.
            Assert.Equal(root, ui.transform.parent?.name);
            Assert.True(ui.isActive());
            // Only Normal with DoNothing is stacked; Fixed, PopUp, None, NoNeedBack and None mode
            // are not.
            Assert.Equal(stacked, UIManager.currentPageNodes.Contains(ui));
        }

        [Fact]
        public void HideOtherHidesTheScreensBelowAndAScreenShownAgainGoesOnTop()
        {
            UIManager.Show("MainGameUI");
            UIManager.Show("PauseUI");
            var main = UIManager.allUIDatas["MainGameUI"];
            // Showing a stacked screen again moves it to the top, index 1 above PauseUI, and to
            // the last child of the normal root, so it draws over the others.
            UIManager.Show("MainGameUI");
            Assert.Same(main, UIManager.currentPageNodes[1]);
            Assert.Same(main.transform, UIManager.GetNormalRoot.GetChild(UIManager.GetNormalRoot.childCount - 1));

            UIManager.Hide("PauseUI");
            session.Run("wait 0.6");
            // A HideOther screen hides the screens already shown once its animation has run.
            var over = Registered(new GameOverUI { mode = UIMode.HideOther }, "GameOverUI");
            UIManager.Show("GameOverUI");
            session.Run("wait 0.6");
            Assert.False(main.isActive());
            Assert.True(over.isActive());
        }

        [Fact]
        public void MissingNamesAreLoggedAndNotRegistered()
        {
            // An unknown name fails at reflection. BaseUI is a type but has no prefab, so loading
            // and instantiating both log errors. Neither name is registered.
            Assert.Contains("Error: UIData Reflection failed", Printed(() => UIManager.Show("NoSuchUI")));
            string printed = Printed(() => UIManager.Show("BaseUI"));
            Assert.Contains("Error: prefab is not exist:UI/BaseUI", printed);
            Assert.Contains("Error: UIPrefab Instantiate failed", printed);
            Assert.Empty(UIManager.allUIDatas);
            // Hiding a screen that was never shown only logs an error, and CreateItem gives null
            // when there is no prefab.
            Assert.Contains("Error: Hide failed", Printed(() => UIManager.Hide("PauseUI")));
            Assert.Null(UIManager.CreateItem("BaseUI"));
        }

        [Fact]
        public void HideCreateItemDestroyAndDestroyAll()
        {
            UIManager.Show("PauseUI");
            UIManager.Hide("PauseUI");
            session.Run("wait 0.6");
            Assert.False(UIManager.allUIDatas["PauseUI"].isActive());

            // CreateItem makes a new instance on each call and neither registers nor stacks it.
            var a = UIManager.CreateItem("GameOverUI");
            var b = UIManager.CreateItem("GameOverUI");
            Assert.NotSame(a, b);
            Assert.False(UIManager.allUIDatas.ContainsKey("GameOverUI"));
            Assert.DoesNotContain(a, UIManager.currentPageNodes);

            var pause = UIManager.allUIDatas["PauseUI"];
            // Destroy takes the screen out of the registry and the stack at once. Unity removes
            // the object only later, so the null check waits a frame and uses Unity's overloaded
            // ==.
            UIManager.Destroy("PauseUI");
            Assert.Empty(UIManager.allUIDatas);
            Assert.Empty(UIManager.currentPageNodes);
            session.Run("wait 0.1");
            Assert.True(pause.gameObject == null);

            UIManager.Show("MainGameUI");
            UIManager.Show("GameOverUI");
            var main = UIManager.allUIDatas["MainGameUI"];
            // DestroyAll clears every registered and stacked screen in one call.
            UIManager.DestroyAll();
            Assert.Empty(UIManager.allUIDatas);
            Assert.Empty(UIManager.currentPageNodes);
            session.Run("wait 0.1");
            Assert.True(main.gameObject == null);
        }

        [Fact]
        public void ResourcesLoadPrefabsAndTextsByNameAndPath()
        {
            // GetUIPrefab loads the prefab asset without putting an instance in the scene.
            var prefab = ResourcesManager.Instance.GetUIPrefab("PauseUI");
            Assert.Equal("PauseUI", prefab.name);
            Assert.Null(GameObject.Find("PauseUI"));
            // LoadPrefab takes a name and a folder; this prefab has three children.
            Assert.Equal(3, ResourcesManager.Instance.LoadPrefab("Item3_0", "UI").transform.childCount);
            Assert.StartsWith("{\"name\":\"MainGameUI\"", ResourcesManager.Instance.LoadXMLAsset("MainGameUI", "UI").text);

            TextAsset missing = null;
            // Config files are looked up under GameData/; a missing one logs an error and gives
            // null, as does a missing UI prefab.
            Assert.Contains("Error: GameData/Levels is null", Printed(() => missing = ResourcesManager.Instance.LoadConfigXML("Levels")));
            Assert.Null(missing);
            Assert.Contains("Error: prefab is not exist:UI/Nope", Printed(() => prefab = ResourcesManager.Instance.GetUIPrefab("Nope")));
            Assert.Null(prefab);
        }
    }
}

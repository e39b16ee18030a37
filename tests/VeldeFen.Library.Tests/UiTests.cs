/*
 * Covers several UI helpers against the test Host: listing display modes, anchoring to the safe
 * area, building a scenes menu from build paths, and scrolling a list or open dropdown so the next
 * selected item is in view. The scroll tests share one geometry: ten 50×50 items in a 200×200
 * viewport, leaving 300 units to scroll. Every expected normalizedPosition can therefore be traced
 * by hand from item edges.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VeldeFen.Library.Settings;
using VeldeFen.Library.UI;
using VeldeFen.Library.UI.Mobile;
using VeldeFen.Library.UI.Scenes;
using Xunit;

namespace VeldeFen.Library.Tests
{
    public class UiTests : SceneTest
    {
        private static Resolution Mode(int width, int height, int rate) => new Resolution { width = width, height = height, refreshRate = rate };

        private static RectTransform Rect(Transform parent, float width, float height)
        {
            var rect = Make<RectTransform>(parent);
            rect.sizeDelta = new Vector2(width, height);
            return rect;
        }

        /// <summary>
        /// Sends a navigation move straight to the handler, as an EventSystem would for arrow or
        /// stick input.
        /// </summary>
        private static void Move(Component button, Vector2 direction) => ((IMoveHandler)button).OnMove(new AxisEventData { moveVector = direction });

        [Fact]
        public void ListsDisplayModes()
        {
            // 800x600 is below the 1024 minimum width, and 2560x1440 and 1920x1200 exceed the
            // 1920x1080 display, so only 1280x720 and 1920x1080 remain. 1280x720 has two rates,
            // grouped under one key.
            Screen.mainWindowDisplayInfo = new DisplayInfo { width = 1920, height = 1080 };
            Screen.resolutions = new[] { Mode(800, 600, 60), Mode(1280, 720, 60), Mode(1920, 1080, 60), Mode(1280, 720, 75), Mode(2560, 1440, 60), Mode(1920, 1200, 60) };
            Screen.width = 1280;
            Screen.height = 720;

            DisplaySettings.GetResolutionsAndRefreshRate(out List<string> sizes, out Dictionary<string, List<string>> rates, 1024);

            Assert.Equal(new[] { "1280x720", "1920x1080" }, sizes);
            Assert.Equal(new[] { "60", "75" }, rates["1280x720"]);
            Assert.Equal(new[] { "60" }, rates["1920x1080"]);
            // The current resolution is read from Screen.width and Screen.height.
            Assert.Equal("1280x720", DisplaySettings.GetCurrentResolution());
        }

        [Fact]
        public void FitsTheSafeArea()
        {
            // A safe area spanning y 100–1900 of 2000 maps to vertical anchors 0.05–0.95. With
            // setMaxX false, the authored anchorMax.x of 0.9 is kept, while the minimum x follows
            // the safe area and becomes 0.
            Screen.width = 1000;
            Screen.height = 2000;
            Screen.safeArea = new Rect(0, 100, 1000, 1800);
            var go = new GameObject();
            go.SetActive(false);
            var rect = go.AddComponent<RectTransform>();
            rect.anchorMax = new Vector2(0.9f, 1f);
            Host.SetField(go.AddComponent<SafeAreaAdapter>(), "setMaxX", false);
            go.SetActive(true);

            Near(new Vector2(0f, 0.05f), rect.anchorMin);
            Near(new Vector2(0.9f, 0.95f), rect.anchorMax);

            // One frame after the safe area changes, the adapter has re-fitted: the minimum x is
            // 10/1000 = 0.01, and the full height gives 0 and 1.
            Screen.safeArea = new Rect(10, 0, 990, 2000);
            Host.Frame(0.1f);
            Near(new Vector2(0.01f, 0f), rect.anchorMin);
            Near(new Vector2(0.9f, 1f), rect.anchorMax);
        }

        [Fact]
        public void BuildsAScenesMenuAndLoadsTheChosenScene()
        {
            // Only paths inside a subfolder of Assets/Scenes/ become entries, grouped by that
            // first folder: Act1 holds Intro and Fight, and Act2 holds End and Camp from its
            // nested Night folder. Menu lies outside the folder and Loose.unity sits directly in
            // it, so neither appears.
            SceneUtility.scenesInBuild.Clear();
            SceneUtility.scenesInBuild.AddRange(new[] { "Assets/Scenes/Act1/Intro.unity", "Assets/Other/Menu.unity", "Assets/Scenes/Act1/Fight.unity", "Assets/Scenes/Loose.unity", "Assets/Scenes/Act2/End.unity", "Assets/Scenes/Act2/Night/Camp.unity" });
            // The prefabs stay inactive so their own Awake never runs. The button carries a label
            // child for its scene name.
            var button = Inactive<Button>();
            Label(button.transform);
            var collection = Inactive<ScenesCollection>();
            Host.SetField(collection, "title", Label(collection.transform));
            Host.SetField(collection, "buttonPrefab", button);
            var menu = Inactive<ScenesMenu>();
            var scenes = Inactive<RectTransform>(menu.transform);
            Host.SetField(menu, "scenesFolder", "Assets/Scenes/");
            Host.SetField(menu, "collectionPrefab", collection);
            Host.SetField(menu, "scenes", scenes);
            menu.gameObject.SetActive(true);

            ScenesCollection[] collections = scenes.GetComponentsInChildren<ScenesCollection>();
            // The title label comes first, then the buttons' labels in build order.
            Assert.Equal(new[] { "Act1", "Intro", "Fight" }, collections[0].GetComponentsInChildren<TextMeshProUGUI>().Select(l => l.text));
            Assert.Equal(new[] { "Act2", "End", "Camp" }, collections[1].GetComponentsInChildren<TextMeshProUGUI>().Select(l => l.text));
            Assert.Equal(2, collections.Length);

            // Clicking Camp hides the menu at once, but the scene becomes active only after a
            // frame.
            collections[1].GetComponentsInChildren<Button>()[1].onClick.Invoke();
            Assert.False(menu.gameObject.activeSelf);
            Host.Frame(0.1f);
            Assert.Equal("Assets/Scenes/Act2/Night/Camp.unity", SceneManager.GetActiveScene().path);
        }

        /// <summary>The caller's part: a subclass that fills the options.</summary>
        private class Chooser : DropDownController
        {
            protected override void Awake()
            {
                base.Awake();
                SetOptions();
            }

            /// <summary>
            /// Ten entries, "Option 0" through "Option 9".
            /// </summary>
            protected override void SetOptions() => dropdown.AddOptions(Enumerable.Range(0, 10).Select(i => "Option " + i).ToList());

            public override void OnValueSelected(int value)
            {
            }
        }

        [Fact]
        public void ScrollsAnOpenDropdownAlongWithNavigation()
        {
            var chooser = Inactive<Chooser>();
            var dropdown = Make<DropDownListTMP>(chooser.transform);
            // The template (a 200×200 viewport with a MoveScrollRect) holds content 500 wide,
            // which holds one item with a ScrollMoveButton. Opening the dropdown yields one such
            // button per option.
            RectTransform template = Rect(dropdown.transform, 200, 200), content = Rect(template, 500, 0), item = Rect(content, 50, 50);
            var scroll = template.gameObject.AddComponent<MoveScrollRect>();
            scroll.content = content;
            scroll.normalizedPosition = new Vector2(0, 1);
            item.gameObject.AddComponent<ScrollMoveButton>();
            dropdown.template = template;
            dropdown.itemText = Label(item);
            // With value 5, opening the dropdown scrolls the list to y 0.5.
            dropdown.value = 5;
            template.gameObject.SetActive(false);
            Host.SetField(chooser, "dropdown", dropdown);
            Host.SetField(chooser, "childTemplate", item);
            Host.SetField(chooser, "parentTemplate", template);
            chooser.gameObject.SetActive(true);

            dropdown.OnPointerClick(new PointerEventData());
            MoveScrollRect shown = chooser.GetComponentInChildren<MoveScrollRect>();
            ScrollMoveButton[] buttons = chooser.GetComponentsInChildren<ScrollMoveButton>();
            Assert.Equal(10, buttons.Length);
            // buttons[6] reads "Option 6", so the button order matches the option indexes.
            Assert.Equal("Option 6", buttons[6].GetComponentInChildren<TextMeshProUGUI>().text);
            Near(new Vector2(0, 0.5f), shown.normalizedPosition);

            AxisEventData moved = null;
            buttons[6].onMoveEvent.AddListener(e => moved = e);
            // Moving down from item 6 targets item 7, which ends at 400, so the offset is 200 and
            // y = 1 − 200/300 = 1/3. The move is still passed on to onMoveEvent listeners.
            Move(buttons[6], Vector2.down);
            Near(new Vector2(0, 1 / 3f), shown.normalizedPosition);
            Assert.Equal(Vector2.down, moved.moveVector);

            // With vertical off, the same button scrolls horizontally: moving right gives x =
            // 200/300 = 2/3.
            shown.vertical = false;
            Move(buttons[6], Vector2.right);
            Near(new Vector2(2 / 3f, 0), shown.normalizedPosition);

            // After submit, the old list compares equal to null through Unity's ==. The buttons
            // found afterwards still scroll their own MoveScrollRect to 1/3 when moved down.
            dropdown.OnSubmit(new BaseEventData());
            Assert.True(shown == null);
            Move(chooser.GetComponentsInChildren<ScrollMoveButton>()[6], Vector2.down);
            Near(new Vector2(0, 1 / 3f), chooser.GetComponentInChildren<MoveScrollRect>().normalizedPosition);
        }

        /// <summary>
        /// The content is 500 long against a 200 viewport, so y = 1 − offset/300 vertically and x =
        /// offset/300 horizontally.
        /// </summary>
        private static MoveScrollRect TenItemList(bool vertical, Vector2 position)
        {
            var scroll = Make<MoveScrollRect>(null, "vertical", vertical, "normalizedPosition", position, "content", Rect(null, 500, 500));
            scroll.InitializeChildCount(10);
            scroll.InitializeChildSize(new Vector2(50, 50));
            scroll.InitializeParentSize(new Vector2(200, 200));
            return scroll;
        }

        [Fact]
        public void ScrollsWithAFixedIndex()
        {
            MoveScrollRect scroll = TenItemList(true, new Vector2(0, 1));
            // The predefined index 4 is used in place of the button's hierarchy position. Moving
            // down targets item 5, which ends at 300, so the offset is 100 and y = 2/3.
            Move(Make<ScrollMoveButtonPredefinedIndex>(null, "moveScrollRect", scroll, "index", 4), Vector2.down);
            Near(new Vector2(0, 2 / 3f), scroll.normalizedPosition);
        }

        [Fact]
        public void MovesByTheScrollRules()
        {
            MoveScrollRect scroll = TenItemList(true, new Vector2(0, 1));
            // A move targets the neighbour in its direction and scrolls only if that neighbour is
            // not fully shown. From 1 down, item 2 ends at 150, inside the view. From 4 down, item
            // 5 ends at 300, giving 2/3. From 5 up, item 4 at 200–250 is already shown. From 1 up,
            // item 0 starts at 0, so y returns to 1.
            scroll.OnButtonSelected(1, Vector2.down);
            Near(new Vector2(0, 1), scroll.normalizedPosition);
            scroll.OnButtonSelected(4, Vector2.down);
            Near(new Vector2(0, 2 / 3f), scroll.normalizedPosition);
            scroll.OnButtonSelected(5, Vector2.up);
            Near(new Vector2(0, 2 / 3f), scroll.normalizedPosition);
            scroll.OnButtonSelected(1, Vector2.up);
            Near(new Vector2(0, 1), scroll.normalizedPosition);
            // With four children everything fits in the view, and the position comes out as zero.
            scroll.InitializeChildCount(4);
            scroll.OnButtonSelected(1, Vector2.down);
            Near(Vector2.zero, scroll.normalizedPosition);

            scroll = TenItemList(false, new Vector2(1, 0));
            // Horizontally, x = 1 is the right end. From 2 left, item 1 starts at 50, so x = 1/6.
            // From 3 right, item 4 ends at 250, exactly the view's edge, so nothing changes. From
            // 6 right, item 7 ends at 400, giving offset 200 and x = 2/3.
            scroll.OnButtonSelected(2, new Vector2(-1, 0));
            Near(new Vector2(1 / 6f, 0), scroll.normalizedPosition);
            scroll.OnButtonSelected(3, Vector2.right);
            Near(new Vector2(1 / 6f, 0), scroll.normalizedPosition);
            scroll.OnButtonSelected(6, Vector2.right);
            Near(new Vector2(2 / 3f, 0), scroll.normalizedPosition);
        }
    }
}

/*
 * Tests sample widgets built by the WidgetsExample.Widgets helpers. The constructor only clears
 * objects and starts no game. The tests cover a slider label bound to its slider, chat lines drawn
 * from their data, login dialog validation and a folder tree filled on Refresh. StandIn.Frame runs
 * one frame where a component needs a frame to start or to be removed.
 */
using System;
using UIWidgets;
using UIWidgetsSamples;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static WidgetsExample.Widgets;

namespace Game.Tests
{
    public class WidgetsTests
    {
        public WidgetsTests() => Session.Clean();

        [Fact]
        public void SliderLabelFollowsTheValueUntilDestroyed()
        {
            var (slider, label) = SliderWithLabel(5);
            // The label shows the value only after a frame has run; after that it follows each
            // change at once.
            StandIn.Frame();
            Assert.Equal("5", label.text);
            slider.Value = 8;
            Assert.Equal("8", label.text);
            // The label component is removed only at the end of the frame, so a frame runs before
            // the change that must no longer update it.
            UnityEngine.Object.Destroy(slider.GetComponent<CenteredSliderLabel>());
            StandIn.Frame();
            slider.Value = 9;
            Assert.Equal("8", label.text);
        }

        [Fact]
        public void ChatLinesShowNameMessageTimeAndColour()
        {
            var chat = Chat(new ChatLine { UserName = "ann", Message = "hello", Time = new DateTime(2026, 1, 1, 14, 5, 9) },
                new ChatLine { UserName = "sys", Message = "joined", Time = new DateTime(2026, 1, 1, 9, 0, 0), Type = ChatLineType.SomethingHappened });
            // Each line is shown as "[HH:mm:ss] name: message (colour)"; SomethingHappened lines
            // are red and others white.
            Assert.Equal("[14:05:09] ann: hello (white)", Shown(chat.Components[0]));
            Assert.Equal("[09:00:00] sys: joined (red)", Shown(chat.Components[1]));
            (chat.DataSource[0], chat.DataSource[1]) = (chat.DataSource[1], chat.DataSource[0]);
            // Swapping the two data items redraws both components, so the display follows the data
            // and not the component.
            Assert.Equal("[09:00:00] sys: joined (red)", Shown(chat.Components[0]));
            Assert.Equal("[14:05:09] ann: hello (white)", Shown(chat.Components[1]));
        }

        [Fact]
        public void DialogValidatesUserThenPasswordAndRefreshClears()
        {
            var dialog = Dialog();
            // An empty or blank user name fails and focuses Username; an empty password fails and
            // focuses Password. A blank password of one space passes, so only the user name is
            // trimmed.
            foreach (var (user, password, focus) in new[] { ("", "x", "Username"), (" ", "x", "Username"), ("ann", "", "Password") })
            {
                dialog.Username.text = user;
                dialog.Password.text = password;
                Assert.False(dialog.Validate());
                Assert.Equal(focus, EventSystem.current.currentSelectedGameObject.name);
            }
            dialog.Password.text = " ";
            Assert.True(dialog.Validate());
            dialog.Refresh();
            Assert.Equal(("", ""), (dialog.Username.text, dialog.Password.text));
        }

        [Fact]
        public void FoldersTreeIsFilledOnce()
        {
            var tree = Tree();
            // Refresh fills five top nodes with five children each; the fifth node's children have
            // two each. Names follow the 1-based path, so [4][2][1] is "Node 5 - 3 - 2".
            tree.Refresh();
            var nodes = tree.Folders.Nodes;
            Assert.Equal(5, nodes.Count);
            Assert.All(nodes, n => Assert.Equal(5, n.Nodes.Count));
            Assert.All(nodes[4].Nodes, n => Assert.Equal(2, n.Nodes.Count));
            Assert.Equal("Node 5 - 3 - 2", nodes[4].Nodes[2].Nodes[1].Item.Name);
            // A second Refresh keeps the same node list instead of rebuilding it.
            tree.Refresh();
            Assert.Same(nodes, tree.Folders.Nodes);
        }
    }
}

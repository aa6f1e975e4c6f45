/*
 * Builds UIWidgets sample components in code and prints what they display. Main runs four checks
 * in order. The first is a slider label that follows the slider until its label component is
 * destroyed. The second is a chat view before and after two of its data items are replaced. The
 * third is a login dialog's validation of four user and password pairs, followed by a refresh. The
 * last is a tree view whose node list is compared across two refreshes.
 */
using System;
using System.Linq;
using System.Reflection;
using UIWidgets;
using UIWidgetsSamples;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WidgetsExample
{
    /// <summary>
    /// Uses each sample of src/UIWidgetsSamples on the UIWidgets stand-in and prints what it shows.
    /// </summary>
    public static class Widgets
    {
        public static void Main()
        {
            var (slider, label) = SliderWithLabel(5);
            StandIn.Frame();
            Console.WriteLine("slider label at start: " + label.text);
            slider.Value = 8;
            Console.WriteLine("after a change to 8: " + label.text);
            // Destroy takes effect later in Unity, so a frame runs before the next change to the
            // value.
            UnityEngine.Object.Destroy(slider.GetComponent<CenteredSliderLabel>());
            StandIn.Frame();
            slider.Value = 9;
            Console.WriteLine("after the label is destroyed and a change to 9: " + label.text);

            var chat = Chat(new ChatLine { UserName = "ann", Message = "hello", Time = new DateTime(2026, 1, 1, 14, 5, 9) },
                new ChatLine { UserName = "system", Message = "bob joined", Time = new DateTime(2026, 1, 1, 14, 6, 0), Type = ChatLineType.SomethingHappened });
            foreach (var line in chat.Components) Console.WriteLine("chat: " + Shown(line));
            // Items are replaced through the list's indexer, not added, so the printout shows
            // whether the rows follow the replacements.
            chat.DataSource[0] = new ChatLine { UserName = "system", Message = "ann left", Time = new DateTime(2026, 1, 1, 15, 0, 0), Type = ChatLineType.SomethingHappened };
            chat.DataSource[1] = new ChatLine { UserName = "bob", Message = "hi", Time = new DateTime(2026, 1, 1, 15, 0, 1) };
            foreach (var line in chat.Components) Console.WriteLine("chat: " + Shown(line));

            var dialog = Dialog();
            // The pairs are an empty user, a user of only spaces, an empty password, and both
            // filled in.
            foreach (var (user, password) in new[] { ("", "x"), ("  ", "x"), ("ann", ""), ("ann", "secret") })
            {
                dialog.Username.text = user;
                dialog.Password.text = password;
                bool valid = dialog.Validate();
                Console.WriteLine($"user '{user}' password '{password}': {(valid ? "valid" : "not valid, focus on " + EventSystem.current.currentSelectedGameObject.name)}");
            }
            dialog.Refresh();
            Console.WriteLine($"after refresh: user '{dialog.Username.text}' password '{dialog.Password.text}'");

            var tree = Tree();
            tree.Refresh();
            var folders = tree.Folders.Nodes;
            tree.Refresh();
            // ReferenceEquals shows whether the second Refresh kept the same Nodes object or built
            // a new one.
            Console.WriteLine($"folders: {tree.Folders.Shown().Count} nodes shown, the same tree after a second refresh: {ReferenceEquals(folders, tree.Folders.Nodes)}");
            Console.WriteLine(string.Join("\n", tree.Folders.Shown().Take(4)));
        }

        static T Serialized<T>(T component, string field, object value)
        {
            // Sets a non-public instance field of T by name. If no field of that name exists,
            // GetField gives null and the call throws.
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
            return component;
        }

        static Text Text(GameObject parent, string name)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<Text>();
        }

        public static (CenteredSlider, Text) SliderWithLabel(int value)
        {
            var go = new GameObject("Slider", typeof(RectTransform));
            // The object stays inactive while the value is set and the label field is filled, so
            // the label component sees both when it wakes.
            go.SetActive(false);
            var slider = go.AddComponent<CenteredSlider>();
            // The value is set before the label exists, so the label's first text comes from
            // reading the slider, not from a change.
            slider.Value = value;
            var label = Text(go, "Label");
            Serialized(go.AddComponent<CenteredSliderLabel>(), "label", label);
            go.SetActive(true);
            return (slider, label);
        }

        public static ChatView Chat(params ChatLine[] lines)
        {
            var template = new GameObject("ChatLine", typeof(RectTransform));
            // The inactive template is only a pattern for the view's rows.
            template.SetActive(false);
            var item = template.AddComponent<ChatLineComponent>();
            item.UserName = Text(template, "UserName");
            item.Message = Text(template, "Message");
            item.Time = Text(template, "Time");
            var chat = new GameObject("Chat", typeof(RectTransform)).AddComponent<ChatView>();
            // DefaultItem is set before DataSource, so rows can be made from the template as soon
            // as data arrives.
            chat.DefaultItem = item;
            var data = new ObservableList<ChatLine>();
            data.AddRange(lines);
            chat.DataSource = data;
            return chat;
        }

        /// <summary>
        /// Prints "red" only when both the message and the user name are red. A white message
        /// prints "white", and anything else prints "other".
        /// </summary>
        public static string Shown(ChatLineComponent line) =>
            $"{line.Time.text} {line.UserName.text}: {line.Message.text} ({(line.Message.color.Equals(Color.red) && line.UserName.color.Equals(Color.red) ? "red" : line.Message.color.Equals(Color.white) ? "white" : "other")})";

        public static DialogInputHelper Dialog()
        {
            var go = new GameObject("Dialog", typeof(RectTransform));
            var dialog = go.AddComponent<DialogInputHelper>();
            // The input fields are not children of the dialog; only the references link them.
            dialog.Username = new GameObject("Username", typeof(RectTransform)).AddComponent<InputField>();
            dialog.Password = new GameObject("Password", typeof(RectTransform)).AddComponent<InputField>();
            return dialog;
        }

        public static DialogTreeViewInputHelper Tree()
        {
            var helper = new GameObject("TreeDialog", typeof(RectTransform)).AddComponent<DialogTreeViewInputHelper>();
            helper.Folders = new GameObject("Folders", typeof(RectTransform)).AddComponent<TreeView>();
            return helper;
        }
    }
}

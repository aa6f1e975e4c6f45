// Stand-in for the UIWidgets asset (UIWidgets, UIWidgets.Examples, UIWidgets.Extensions), written from
// the callers in src/UIWidgetsSamples: a centred slider, list views whose components show their items,
// a tree view with its nodes, and an observable list.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UIWidgets.Extensions;

namespace UIWidgets
{
    public class CenteredSlider : MonoBehaviour
    {
        public UnityEvent<int> OnValuesChange = new UnityEvent<int>();
        [SerializeField] int value;

        public int Value
        {
            get => value;
            set
            {
                if (this.value == value) return;
                this.value = value;
                OnValuesChange.Invoke(value);
            }
        }
    }

    public interface IItemHeight
    {
        float Height { get; set; }
    }

    public class ObservableList<T> : List<T>
    {
        public event Action OnChange;
        public new void Add(T item) { base.Add(item); OnChange?.Invoke(); }
        public new T this[int index] { get => base[index]; set { base[index] = value; OnChange?.Invoke(); } }
    }

    public class ListViewItem : MonoBehaviour
    {
        public int Index = -1;
    }

    /// <summary>Shows each item of DataSource in a copy of DefaultItem, made under the list's object.</summary>
    public class ListViewCustomHeight<TComponent, TItem> : MonoBehaviour
        where TComponent : ListViewItem
        where TItem : IItemHeight
    {
        public TComponent DefaultItem;
        readonly List<TComponent> components = new List<TComponent>();
        ObservableList<TItem> dataSource;

        public ObservableList<TItem> DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                dataSource.OnChange += UpdateView;
                UpdateView();
            }
        }

        public List<TComponent> Components => components;

        void UpdateView()
        {
            while (components.Count < dataSource.Count)
            {
                var component = Instantiate(DefaultItem);
                component.transform.SetParent(transform);
                component.gameObject.SetActive(true);
                components.Add(component);
            }
            for (int i = 0; i < dataSource.Count; i++)
            {
                components[i].Index = i;
                SetData(components[i], dataSource[i]);
                DefaultColoring(components[i]);
            }
        }

        protected virtual void SetData(TComponent component, TItem item) { }
        protected virtual void HighlightColoring(TComponent component) { }
        protected virtual void SelectColoring(TComponent component) { }
        protected virtual void DefaultColoring(TComponent component) { }
    }

    public static class Utilites
    {
        /// <summary>Rebuilds a layout at once; the stand-in has no layout pass, so there is nothing to rebuild.</summary>
        public static void UpdateLayout(LayoutGroup layout) { }
    }

    public class TreeViewItem
    {
        public string Name;
        public TreeViewItem(string name) { Name = name; }
    }

    public class TreeNode<TItem>
    {
        public TItem Item;
        public bool IsExpanded;
        public ObservableList<TreeNode<TItem>> Nodes;

        public TreeNode(TItem item, ObservableList<TreeNode<TItem>> nodes = null, bool isExpanded = false)
        {
            Item = item;
            Nodes = nodes;
            IsExpanded = isExpanded;
        }
    }

    public class TreeView : MonoBehaviour
    {
        public ObservableList<TreeNode<TreeViewItem>> Nodes;

        /// <summary>Sets the view up; the stand-in draws nothing, so there is nothing to set up.</summary>
        public virtual void Start() { }

        /// <summary>The names of the nodes shown: every node, with those under an expanded node, indented.</summary>
        public List<string> Shown() => Nodes.Flatten(0).ToList();
    }
}

namespace UIWidgets.Extensions
{
    public static class TreeExtensions
    {
        public static IEnumerable<string> Flatten(this IEnumerable<TreeNode<TreeViewItem>> nodes, int depth) =>
            nodes == null ? Enumerable.Empty<string>() : nodes.SelectMany(n =>
                new[] { new string(' ', depth * 2) + n.Item.Name }.Concat(n.IsExpanded ? n.Nodes.Flatten(depth + 1) : Enumerable.Empty<string>()));
    }
}

namespace UIWidgets.Examples
{
    public static class TestTreeView
    {
        /// <summary>counts[0] nodes named prefix + number, each holding the tree that counts[1..] makes.</summary>
        public static ObservableList<TreeNode<TreeViewItem>> GenerateTreeNodes(List<int> items, string nameStartsWith = "Node ", bool isExpanded = false)
        {
            var nodes = new ObservableList<TreeNode<TreeViewItem>>();
            if (items.Count == 0) return nodes;
            for (int i = 1; i <= items[0]; i++)
            {
                string name = nameStartsWith + i;
                nodes.Add(new TreeNode<TreeViewItem>(new TreeViewItem(name),
                    GenerateTreeNodes(items.Skip(1).ToList(), name + " - ", isExpanded), isExpanded));
            }
            return nodes;
        }
    }
}

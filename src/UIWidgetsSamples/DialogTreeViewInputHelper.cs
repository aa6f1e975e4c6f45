/*
 * Builds the folder tree for a dialog once. The first Refresh generates nodes from the counts
 * list, starts the TreeView and assigns the nodes; _InitDone makes every later Refresh leave the
 * existing tree as it is.
 */
namespace UIWidgetsSamples
{
    using System.Collections.Generic;
    using UIWidgets;
    using UIWidgets.Examples;
    using UIWidgets.Extensions;
    using UnityEngine;

    /// <summary>
    /// DialogTreeViewInput helper.
    /// </summary>
    public class DialogTreeViewInputHelper : MonoBehaviour
    {
        /// <summary>
        /// The folders.
        /// </summary>
        [SerializeField]
        public TreeView Folders;

        ObservableList<TreeNode<TreeViewItem>> nodes;

        bool _InitDone = false;

        /// <summary>
        /// Refresh.
        /// </summary>
        public void Refresh()
        {
            if (!_InitDone)
            {
                var counts = new List<int> { 5, 5, 2 };
                nodes = TestTreeView.GenerateTreeNodes(counts, "Node ", true);

                // Folders.Start is called directly before Nodes is assigned, rather than waiting
                // for Unity to call it.
                Folders.Start();
                Folders.Nodes = nodes;

                _InitDone = true;
            }
        }
    }
}

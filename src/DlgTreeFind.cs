using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DataLogBrowser
{
    /// <summary>
    /// Finds tree nodes by text: each Find next selects the next node, depth first and wrapping
    /// round, whose text contains the typed text, ignoring case.
    /// </summary>
    public class DlgTreeFind : Form
    {
        private TreeView _tree;
        private TextBox textFind = new TextBox();
        private Button btnFindNext = new Button();

        public DlgTreeFind(TreeView tree)
        {
            _tree = tree;
            Text = "Find";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(320, 44);
            textFind.Bounds = new Rectangle(10, 12, 200, 20);
            btnFindNext.Bounds = new Rectangle(220, 10, 90, 24);
            btnFindNext.Text = "Find next";
            btnFindNext.Click += btnFindNext_Click;
            Controls.Add(textFind);
            Controls.Add(btnFindNext);
            AcceptButton = btnFindNext;
        }

        public string FindText
        {
            get { return textFind.Text; }
            set { textFind.Text = value; }
        }

        private void btnFindNext_Click(object sender, EventArgs e)
        {
            FindNext();
        }

        /// <summary>
        /// Selects the next matching node, which opens a file as a click would. Returns false,
        /// after saying so, when no node matches.
        /// </summary>
        public bool FindNext()
        {
            List<TreeNode> listNodes = new List<TreeNode>();
            AddNodes(_tree.Nodes, listNodes);
            int iStart = listNodes.IndexOf(_tree.SelectedNode) + 1;
            for (int i = 0; i < listNodes.Count; i++)
            {
                TreeNode tn = listNodes[(iStart + i) % listNodes.Count];
                if (tn.Text.IndexOf(FindText, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    _tree.SelectedNode = tn;
                    tn.EnsureVisible();
                    return true;
                }
            }
            MessageBox.Show(this, String.Format("'{0}' was not found.", FindText), Text);
            return false;
        }

        static void AddNodes(TreeNodeCollection nodes, List<TreeNode> listNodes)
        {
            foreach (TreeNode tn in nodes)
            {
                listNodes.Add(tn);
                AddNodes(tn.Nodes, listNodes);
            }
        }
    }
}

/*
 * A tree node for grouping tracks that exists only in the data model, with no folder on disk
 * behind it. It puts "new group" and "delete group" commands ahead of the inherited ones. Each
 * command changes the model first and then the TreeView node, which keeps the two in step.
 */
using System.Linq;
using System.Windows.Forms;

namespace dradevex.map {
    /// <summary>
    ///     Virtual Directory; no realworld disk space needed
    /// </summary>
    public class GroupEntry : TreeEntry {
        public GroupEntry() { }

        public GroupEntry(string name)
            : base(name, TreeEntryType.Directory) {
        }

        public override ControlCommand[] getControlCommands(TreeNode node) {
            var cmds = base.getControlCommands(node);

            // ---

            var addGroup = new ControlCommand("Neue Gruppe", null,
                (cmd) => {
                    var newEntry = new GroupEntry("Neue Gruppe");
                    addChild(newEntry); // add to the data model

                    // Renders the new node under the clicked one and expands the parent, so
                    // BeginEdit lets the user rename it at once.
                    var n = newEntry.Render(node.TreeView, node);
                    node.Expand();
                    n.BeginEdit();
                }, cmd => true, Keys.N | Keys.Control);

            var deleteGroup = new ControlCommand("Gruppe löschen", null,
                (cmd) => {
                    removeFromParent();

                    // The view node is removed after the entry is detached from the model, and
                    // DoChanged then tells listeners the reason for the change.
                    node.Parent.Nodes.Remove(node); //tree		
                    DoChanged(this, TreeChangeReaseon.RemovedNode);
                }, cmd => true, Keys.Delete);


            // ---

            return new[] {addGroup, deleteGroup}.Concat(cmds).ToArray();
        }
    }
}

/*
 * Shows the entries of an IFileAccess source as a tree in a WinForms control, and lets the user
 * browse, rename, create, delete and copy them between two such trees. Setting DataSource clears
 * the tree and queues a job on mQueue that adds one node per root and fills two directory levels
 * below each root through addFolder; selecting a directory later queues another two-level fill for
 * any child directories that are still unloaded. Queued jobs put tree changes through Invoke, and
 * the queue runs only while the control is visible. Dragging a node onto another tree, or calling
 * transferTo, passes the source and destination entries to the destination tree's
 * FileTransferAction delegate, and its completion callback reloads that tree. A right-aligned top
 * bar holds optional buttons and a combo box added by the enable methods, stacked from right to
 * left.
 */
using valderen.fileaccess;
using dradevex.gui.progress;
using dradevex.util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using zaltalin.Gui;
using zaltalin.ServerAccess.admin;
using zaltalin.Properties;

namespace dradevex.gui
{
    /// <summary>
    /// As an IControlCommandHost, the control hands out its delete and create-directory commands
    /// through GetControlCommands, and those same commands fill the tree's context menu.
    /// </summary>
    public class FileExplorerTree : UserControl, IControlCommandHost
    {
        private IContainer components;

        private TreeView treeView1;

        private ImageList imageList1;

        private ContextMenuStrip contextMenuStrip1;

        private Label caption;

        private Button button1;

        private ToolStripMenuItem test1ToolStripMenuItem;

        /// <summary>
        /// The current file source; all reads, renames, creations and deletions in this control go
        /// through it, and it is disposed when a new source is assigned.
        /// </summary>
        private IFileAccess dataSource;

        /// <summary>
        /// Performs the actual copy for a drop or transferTo on the destination tree. It gets the
        /// source and destination items and a callback; the destination tree is reloaded only if
        /// the delegate invokes that callback. When this is null, transfers do nothing.
        /// </summary>
        public DelFileTransferOperation FileTransferAction;

        public delegate void DelFileTransferOperation(FileExplorerTree.FileTransferItem src, FileExplorerTree.FileTransferItem dst, Action finished);

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 22x22 refresh button and a caption label share the top row, and the
        /// borderless tree fills the rest, anchored on all sides. Image index 0 is the folder icon
        /// and 1 is the file icon, which getIconIndex relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileExplorerTree));
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.test1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.caption = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView1.ContextMenuStrip = this.contextMenuStrip1;
            this.treeView1.FullRowSelect = true;
            this.treeView1.HideSelection = false;
            this.treeView1.HotTracking = true;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(2, 24);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(381, 238);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.test1ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(100, 26);
            // 
            // test1ToolStripMenuItem
            // 
            this.test1ToolStripMenuItem.Name = "test1ToolStripMenuItem";
            this.test1ToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
            this.test1ToolStripMenuItem.Text = "test1";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "folder16.png");
            this.imageList1.Images.SetKeyName(1, "file16.png");
            // 
            // caption
            // 
            this.caption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.caption.ForeColor = System.Drawing.Color.White;
            this.caption.Location = new System.Drawing.Point(24, 2);
            this.caption.Name = "caption";
            this.caption.Size = new System.Drawing.Size(88, 18);
            this.caption.TabIndex = 1;
            this.caption.Text = "label1";
            this.caption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button1
            // 
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Image = zaltalin.Properties.Resources.Icons_06;
            this.button1.Location = new System.Drawing.Point(0, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(22, 22);
            this.button1.TabIndex = 4;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FileExplorerTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DimGray;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.caption);
            this.Controls.Add(this.treeView1);
            this.Name = "FileExplorerTree";
            this.Size = new System.Drawing.Size(385, 264);
            this.Load += new System.EventHandler(this.FileExplorerTree_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// When false, addFolder creates nodes only for directories and skips plain files.
        /// </summary>
        public bool ShowFiles { get; set; }

        /// <summary>
        /// Entry name that addFolder selects when it creates a node with exactly this name. The
        /// match is on the name alone, at any depth, so the last matching node created wins.
        /// </summary>
        public string FileToSelect { get; set; }        

        public string CaptionText
        {
            get
            {
                return this.caption.Text;
            }
            set 
            {
                this.caption.Text = value;
            }
        }

        public IFileAccess DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                // The previous source is disposed before the new one is stored, so callers must
                // not keep using the old instance after replacing it.
                if (this.dataSource != null)
                {
                    this.dataSource.Dispose();
                }
                this.dataSource = value;
                // Assigning null still clears the tree; onDataSourceChanged then queues nothing.
                this.reloadDataSource();
            }
        }


        /// <summary>
        /// Clears every node synchronously and then queues an asynchronous rebuild from the roots.
        /// The tree stays empty until the queued job adds nodes.
        /// </summary>
        public void reloadDataSource()
        {
            this.treeView1.Nodes.Clear();
            this.onDataSourceChanged();
        }

        private void callFileTransferAction(FileExplorerTree.FileTransferItem src, FileExplorerTree.FileTransferItem dst, Action finished)
        {
            if (this.FileTransferAction != null)
            {
                // The busy indicator is shown at once on the calling thread and hidden by the
                // queued job after the delegate returns, even if the delegate throws.
                ActivityIndicatorView.me().Show(this, "Übertragen...");
                // The delegate runs on mQueue, not on the UI thread, so any UI work inside it must
                // be marshalled by the delegate itself.
                this.mQueue.Add(() =>
                {
                    try
                    {
                        this.FileTransferAction(src, dst, finished);
                    }
                    catch (System.Exception e)
                    {
                        // An exception from the delegate is only logged; the finished callback is
                        // then not called by this code, so no reload follows.
                        Log.logErrorUi(e.Message);
                    }
                    this.Invoke(new Action(() =>
                    {
                        ActivityIndicatorView.me().Hide();
                        
                    }));
                });
            }
        }

        /// <summary>
        /// Optional gate called twice per entry: with BeforeInsert to decide whether a node is
        /// created, and with BeforeFillFolder to decide whether a directory's children are fetched.
        /// Returning false skips that step; null accepts everything.
        /// </summary>
        public Func<valderen.fileaccess.IFileAccess, FileExplorerTree.FileEntryWithData, ProcessFilterState, bool> ProcessEntryFilter { get; set; }
        /// <summary>
        /// Optional icon chooser. It must return a boxed int image index, because getIconIndex
        /// unboxes the result with an Int32 cast.
        /// </summary>
        public Func<valderen.fileaccess.IFileAccess, FileExplorerTree.FileEntryWithData, ProcessFilterState, object> IconSource { get; set; }
        public enum ProcessFilterState
        {
            BeforeInsert,
            BeforeFillFolder
        }



        /// <summary>
        /// Takes the index from IconSource when that callback returns a non-negative int. Otherwise
        /// it falls back to 0 for a directory and 1 for a file, matching the folder16 and file16
        /// slots of imageList1. A string result leaves the fallback in place.
        /// </summary>
        private int getIconIndex(IFileAccess fa, FileExplorerTree.FileEntryWithData fe, ProcessFilterState state)
        {
            int sel = -1;
            if (this.IconSource != null)
            {
                object img = this.IconSource(fa, fe, state);
                if (img is string)
                {
                    string name = (string)img;
                }
                else if (img != null)
                {
                    sel = (Int32)img;
                }
            }

            if (sel < 0)
            {
                if (fe.File.IsDirectory)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            return sel;
        }

        /// <summary>
        /// Tag object on every loaded tree node. Loaded becomes true once the node's children have
        /// been fetched; addFolder and loadNode use it to avoid adding duplicate nodes and to find
        /// directories that still need filling.
        /// </summary>
        public class FileEntryWithData
        {
            public valderen.fileaccess.FileEntry File { get; set; }
            public bool Loaded { get; set; }

            public override string ToString()
            {
                return "FileEnttryWithData: " + Loaded + " / " + this.File;
            }
        }

        /// <summary>
        /// Fetches the entries under path, sorted through OrderBy, and adds a child node under
        /// parentNode for each entry that passes the filters. For every directory entry it recurses
        /// while depth &lt; max_depth - 1. With depth 0 and max_depth 2, the children of path are
        /// added, then for each child directory (0 &lt; 1) its own children are added at depth 1,
        /// where 1 &lt; 1 fails and the recursion stops. The result is two levels below parentNode.
        /// </summary>
        private void addFolder(TreeNode parentNode, string path, int depth, int max_depth, string fileToSelect)
        {            
            try
            {
                List<FileEntry> entries =
                    FileAccessHelpers.getFilesSorted(this.DataSource, path, this.OrderBy);
                entries.ForEach((fe) =>
                   {                        
                       try
                       {
                           TreeNode curNode = null;
                           FileEntryWithData feData = null;

                           // Only a parent that was filled before can already hold nodes for these
                           // entries. In that case the existing node is looked up by full path and
                           // reused, which keeps a repeated fill from adding duplicates.
                           if (parentNode.Tag != null && ((FileEntryWithData)parentNode.Tag).Loaded)
                           {
                               curNode = parentNode.Nodes.Cast<TreeNode>().Where((n) =>
                               {
                                   return n.Tag is FileEntryWithData && ((FileEntryWithData)n.Tag).File.FullPathName == fe.FullPathName;
                               }).FirstOrDefault();
                           }
                           
                           if (curNode == null)
                           {
                               
                               if (fe.IsDirectory || this.ShowFiles)
                               {
                                   feData = new FileEntryWithData() { File = fe, Loaded = false };
                                   if (this.ProcessEntryFilter == null || this.ProcessEntryFilter(this.DataSource, feData, ProcessFilterState.BeforeInsert))
                                   {
                                       // Node creation is wrapped in an action so it runs on the
                                       // UI thread. Invoke blocks until the action completes, so
                                       // curNode is already set when the recursion below reads it.
                                       Action invoke = () =>
                                       {
                                           curNode = new TreeNode(fe.Name) { Tag = feData };
                                           curNode.ImageIndex = this.getIconIndex(this.DataSource, feData, ProcessFilterState.BeforeInsert);
                                           curNode.SelectedImageIndex = curNode.ImageIndex;
                                           parentNode.Nodes.Add(curNode);

                                           if (this.FileToSelect != null && fe.Name == this.FileToSelect)
                                           {
                                               this.treeView1.SelectedNode = curNode;
                                           }
                                       };
                                       
                                       // addFolder runs on mQueue from onDataSourceChanged and
                                       // loadNode, where InvokeRequired is true; the direct call
                                       // covers any UI-thread caller.
                                       if (this.InvokeRequired)
                                       {
                                           this.Invoke(invoke);
                                       }
                                       else
                                       {
                                           invoke();
                                       }

                                   }
                               }

                           }
                           else
                           {
                               feData = (FileEntryWithData)curNode.Tag;
                           }

                           // This check also reaches directories whose node already existed, so
                           // their grandchildren are filled on a later pass.
                           if (fe.IsDirectory && depth < max_depth - 1)
                           {
                               if (this.ProcessEntryFilter == null || this.ProcessEntryFilter(this.DataSource, feData, ProcessFilterState.BeforeFillFolder))
                               {
                                   this.addFolder(curNode, Path.Combine(path, fe.Name), depth + 1, max_depth, null);
                                   // A child directory counts as loaded only after its own fill,
                                   // and only if BeforeFillFolder allowed that fill.
                                   feData.Loaded = true;
                               }
                           }
                       }
                       catch (Exception e)
                       {
                           // An error on one entry is written to the console and the loop goes on
                           // with the next entry; a failure to list the directory itself goes to
                           // the UI log below.
                           Console.WriteLine("Error " + e);
                       }

                   });
            }
            catch (Exception e)
            {
                Log.logErrorUi("Verzeichnis lesen fehlgeschlagen!\n" + e.Message);
            }
            
            // The parent is marked loaded even when the listing failed, so loadNode will not fetch
            // it again by itself; the refresh button rebuilds everything.
            if(parentNode.Tag != null)
            ((FileEntryWithData)parentNode.Tag).Loaded = true;
        }

        /// <summary>
        /// Selecting a node is what triggers lazy loading of the next level below it.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.loadNode(e.Node);
        }

        /// <summary>
        /// The node argument is not consulted: each call clears the tree and rebuilds it from the
        /// roots.
        /// </summary>
        private void enforceReloadNode(TreeNode node)
        {
            this.reloadDataSource();
        }

        /// <summary>
        /// For a selected directory, queues a two-level fill when any child directory still has
        /// Loaded false. Its existing children are then matched by path, and their missing children
        /// are added.
        /// </summary>
        private void loadNode(TreeNode node)
        {            
            FileEntryWithData fe = node.Tag as FileEntryWithData;
            if (fe != null && fe.File.IsDirectory)
            {
                // A single unloaded child directory is enough to trigger the fill; a directory
                // whose children are all files or already loaded causes no work.
                bool anUnloaded = node.Nodes.Cast<TreeNode>().Select((n) =>
                {
                    return n.Tag as FileEntryWithData;
                }).Where((n) =>
                {
                    return n != null && n.File.IsDirectory && !n.Loaded;
                }).FirstOrDefault() != null;

                if (anUnloaded)
                {
                    this.mQueue.Add(() =>
                    {
                        this.addFolder(node, fe.File.FullPathName, 0, 2, null);
                    });

                }
            }
        }

        /// <summary>
        /// Sorting callback passed to FileAccessHelpers.getFilesSorted for every listing in
        /// addFolder; it is typically set in response to the order button.
        /// </summary>
        public Func<IEnumerable<FileEntry>, IEnumerable<FileEntry>> OrderBy { get; set; }

		/// <summary>
		/// These four labels are the default items of enableOrderButton; callers can compare the
		/// selected item against them to pick an OrderBy.
		/// </summary>
		public static string SortNameAscending = "Nach Name aufsteigend";
		public static string SortNameDescending = "Nach Name absteigend";
		public static string SortDateAscending = "Nach Datum aufsteigend";
		public static string SortDateDescending = "Nach Datum absteigend";

		/// <summary>
		/// Serial work queue for listings and transfers. It is started and stopped by visibility
		/// changes, so queued jobs wait while the control is hidden.
		/// </summary>
		private QueueProcessor mQueue = new QueueProcessor(1);
		
		public FileExplorerTree()
        {
            this.InitializeComponent();

            // The refresh button gets only a tooltip here; its click handler, wired in
            // InitializeComponent, rebuilds the whole tree.
            configureButton(button1, null, "Aktualisieren", "Daten neu laden", null);
            // At design time, handlers, commands and drag-and-drop are not set up; cmdDelete and
            // cmdCreateDirectory then stay null.
            if (!ImageManager.IsDesignTime())
            {
                this.VisibleChanged += FileExplorerTree_VisibleChanged;
                initControlCommands();
                
                // Label editing serves both renaming existing entries and naming the placeholder
                // node created by the create-directory command; see treeView1_AfterLabelEdit.
                treeView1.LabelEdit = true;                
                treeView1.AfterLabelEdit += treeView1_AfterLabelEdit;
                treeView1.ItemDrag += treeView1_ItemDrag;
                treeView1.AllowDrop = true;
                treeView1.DragEnter += treeView1_DragEnter;                
                treeView1.DragDrop += treeView1_DragDrop;
            }

            treeView1.KeyUp += (sender, e) =>
            {
                // Alt+A in the tree opens a new AdminMainPage window on each press.
                if (e.Modifiers == Keys.Alt && e.KeyCode == Keys.A)
                {
                    new AdminMainPage().Show();
                }
            };
        }

        // treeview drag&drop

        private class DragDropTransferItem
        {
            public FileExplorerTree Tree { get; set; }
            public TreeNode Node { get; set; }
        }

        /// <summary>
        /// One side of a transfer: an entry together with the file source it belongs to.
        /// </summary>
        public class FileTransferItem
        {
            public IFileAccess FileAccess { get; set; }
            public FileEntry FileEntry { get; set; }
        }

        private void treeView1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only Copy is offered; whether a drop is accepted is decided by canDrop on the target
            // tree.
            treeView1.DoDragDrop(new DragDropTransferItem() { Tree = this, Node = (TreeNode)e.Item }, DragDropEffects.Copy);
        }

        private void treeView1_DragDrop(object sender, DragEventArgs e)
        {
            if (this.canDrop(e))
            {
                // Drag coordinates are in screen space and must be converted before GetNodeAt. A
                // drop on empty space gives null, and transfer then falls back to the root node.
                System.Drawing.Point targetPoint = treeView1.PointToClient(new System.Drawing.Point(e.X, e.Y));
                TreeNode targetNode = treeView1.GetNodeAt(targetPoint);

                DragDropTransferItem data = (DragDropTransferItem)e.Data.GetData(typeof(DragDropTransferItem));
                FileExplorerTree.transfer(data.Tree, data.Node, this, targetNode);
            }
        }

        /// <summary>
        /// Throws when no roots have been added yet, for example before the first queued load has
        /// finished or when no source is set.
        /// </summary>
        public TreeNode RootNode
        {
            get
            {
                if (treeView1.Nodes.Count == 0)
                {
                    throw new Exception("Keine Daten vorhanden, eventuell nicht  verbunden?");
                }
                return treeView1.Nodes[0];
            }
        }

        /// <summary>
        /// Copies the node selected in this tree into the selection of dest, or into its root when
        /// nothing is selected there. A missing source selection throws.
        /// </summary>
        public void transferTo(FileExplorerTree dest)
        {
            if (treeView1.SelectedNode == null)
            {
                throw new Exception("Kein Eintrag im Quellbaum markiert!");
            }
            FileExplorerTree.transfer(this, this.treeView1.SelectedNode, dest, dest.treeView1.SelectedNode);
        }

        /// <summary>
        /// Resolves the destination to a directory: a directory node is used as it is, and for a
        /// file node its parent directory is used. The transfer is then queued on the destination
        /// tree. Example: dropping onto file a.txt inside folder D sends D as the target and later
        /// reloads the dest tree.
        /// </summary>
        private static void transfer(FileExplorerTree src, TreeNode srcNode, FileExplorerTree dest, TreeNode destNode)
        {
            if (destNode == null)
            {
                destNode = dest.RootNode;
            }

            TreeNode directoryNode = null;

            FileEntry destFile = null;
            if (destNode.Tag is RootEntry)
            {
                destFile = ((RootEntry)destNode.Tag).getFileEntry();
                directoryNode = destNode;
            }
            else if (destNode.Tag is FileEntryWithData)
            {
                destFile = ((FileEntryWithData)destNode.Tag).File;
                directoryNode = destNode;

                if (!destFile.IsDirectory)
                {
                    destFile = ((FileEntryWithData)destNode.Parent.Tag).File;
                    directoryNode = destNode.Parent;
                }
            }

            // A node whose Tag is neither RootEntry nor FileEntryWithData leaves destFile null,
            // and nothing is transferred.
            if (destFile != null)
            {
                FileEntry srcFile = ((FileEntryWithData)srcNode.Tag).File;
                dest.callFileTransferAction(
                                            new FileExplorerTree.FileTransferItem() { FileAccess = src.DataSource, FileEntry = srcFile },
                                            new FileExplorerTree.FileTransferItem() { FileAccess = dest.DataSource, FileEntry = destFile },
                                            delegate()
                                            {
                                                // The finished callback may be called from any
                                                // thread, so the reload is marshalled onto dest's UI
                                                // thread.
                                                dest.Invoke(new Action(() =>
                                                {
                                                    if (directoryNode != null)
                                                    {
                                                        dest.enforceReloadNode(directoryNode);
                                                    }
                                                }));
                                            });
            }

        }

        /// <summary>
        /// Accepts only a DragDropTransferItem coming from a different tree, and only when this
        /// tree has at least one node to fall back on as a target.
        /// </summary>
        private bool canDrop(DragEventArgs args)
        {
            DragDropTransferItem data = (DragDropTransferItem)args.Data.GetData(typeof(DragDropTransferItem));
            if (data == null)
            {
                return false;
            }
            if (data.Node.TreeView == this.treeView1)
            {
                return false;
            }
            if (treeView1.Nodes.Count == 0)
            {
                return false;
            }

            return true;
        }

        private void treeView1_DragEnter(object sender, DragEventArgs e)
        {
            if (this.canDrop(e))
            {                
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// args.Label is null when the user cancels the edit or leaves the text unchanged. Nodes
        /// with a FileEntryWithData tag are renamed in the source; untagged nodes are placeholders
        /// from the create-directory command.
        /// </summary>
        private void treeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs args)
        {
            string newLabel = args.Label;
            if (args.Node.Tag is FileEntryWithData)
            {
                try
                {
                    if (args.Label != null)
                    {
                        // On success the node keeps the new text; the Tag's FileEntry is not
                        // replaced here.
                        this.DataSource.renameEntry(((FileEntryWithData)args.Node.Tag).File, args.Label);
                    }
                }
                catch (Exception e)
                {
                    Log.logErrorUi("Umbenennen fehlgeschlagen!\n" + e.Message);
                    // Cancelling restores the old label, so the tree does not show a name the
                    // source rejected.
                    args.CancelEdit = true;
                }
            }
            else
            {
                try
                {
                    if (newLabel != null)
                    {
                        // The placeholder was inserted under a directory node or next to a file,
                        // so its parent always has the containing directory's FileEntryWithData.
                        FileEntryWithData parent = (FileEntryWithData)args.Node.Parent.Tag;
                        this.DataSource.createDirectory(parent.File, newLabel);

                        // The new entry is found by re-listing the parent and matching a directory
                        // with the typed name; if none is found the node stays untagged.
                        List<FileEntry> files = this.DataSource.getFiles(parent.File.FullPathName);

                        FileEntry sel = files.Where((f) => { return f.IsDirectory && f.Name == newLabel; }).FirstOrDefault();
                        if (sel != null)
                        {
                            // Loaded is true because a freshly created directory has no children
                            // to fetch.
                            args.Node.Tag = new FileExplorerTree.FileEntryWithData() { File = sel, Loaded = true };
                        }
                    }
                    else
                    {
                        // Cancelling the edit of a placeholder discards it, since no directory was
                        // created.
                        args.Node.Parent.Nodes.Remove(args.Node);
                    }
                }
                catch (Exception e)
                {
                    args.Node.Parent.Nodes.Remove(args.Node);
                    Log.logErrorUi("Verzeichnis erzeugen fehlgeschlagen!\n" + e.Message);
                }
            }

        }


        /// <summary>
        /// Pausing the queue while hidden defers listings and transfers until the control is shown
        /// again.
        /// </summary>
        private void FileExplorerTree_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.mQueue.Start();
            }
            else
            {
                this.mQueue.Stop();
            }
        }

        /// <summary>
        /// Queues one job that adds a node for each root, fills two levels below it, and then
        /// expands it. The tree changes are marshalled with Invoke, while the listing itself runs
        /// inside the job.
        /// </summary>
        protected void onDataSourceChanged()
        {
            if (this.DataSource != null)
            {
                this.mQueue.Add(() =>
                {
                    List<RootEntry> roots = this.DataSource.getRoots();                    
                    foreach (RootEntry root in roots)
                    {
                        TreeNode rootNode = null;
                        this.Invoke(new Action(() =>
                        {
                            rootNode = new TreeNode(root.Name);
                            // Root nodes are marked loaded at once, so a second fill of a root
                            // matches existing children by path rather than adding them again.
                            rootNode.Tag = new FileEntryWithData() { File = root.getFileEntry(), Loaded = true };
                            treeView1.Nodes.Add(rootNode);

                        }));
                        // The root's name is used as the listing path, and child paths are built
                        // from it with Path.Combine.
                        addFolder(rootNode, root.Name, 0, 2, this.FileToSelect);

                        this.Invoke(new Action(() =>
                        {
                            rootNode.Expand();
                        }));

                    }
                });
            }
        }

        /// <summary>
        /// Most recent control placed in the top bar; addTopBarItem positions the next control to
        /// its left.
        /// </summary>
        private Control lastAddedControl;

        /// <summary>
        /// Creates the two commands and fills the tree's context menu from this host. It must run
        /// before GetControlCommands is used, otherwise nulls are handed out.
        /// </summary>
        private void initControlCommands()
        {
            this.cmdDelete = new ControlCommand("Löschen", null,
                                               (cmd) =>
                                               {
                                                   FileEntryWithData fe = this.getSelectedFileEntry();
                                                   if (fe != null)
                                                   {
                                                       if (fe.File.IsDirectory)
                                                       {
                                                           if (Log.askYesNo("Verzeichnis \"" + fe.File.Name + "\" wirklich löschen?"))
                                                           {
                                                               // The entry is deleted in the source first and the
                                                               // node is removed only after that call returns; an
                                                               // exception leaves the tree unchanged.
                                                               this.DataSource.delete(fe.File, null);
                                                               this.treeView1.SelectedNode.Remove();
                                                           }
                                                       }
                                                       else
                                                       {
                                                           if (Log.askYesNo("Datei \"" + fe.File.Name + "\" wirklich löschen?"))
                                                           {
                                                               this.DataSource.delete(fe.File, null);
                                                               this.treeView1.SelectedNode.Remove();
                                                           }
                                                       }

                                                   }
                                               },
                                               (cmd) =>
                                               {
                                                   // Delete is always enabled; with no selection or an
                                                   // untagged node the action does nothing.
                                                   return true;
                                               },
                                               Keys.None);
            
            this.cmdCreateDirectory = new ControlCommand("Verzeichnis erzeugen", null,
                                                         (cmd) =>
                                                         {
                                                             // Works on the selected directory or, when a file is
                                                             // selected, on that file's parent directory.
                                                             FileEntryWithData fe = this.getSelectedDirectoryEntry();
                                                             if (fe != null)
                                                             {

                                                                 TreeNode tn = this.treeView1.SelectedNode;
                                                                 // Untagged placeholder with the folder icon;
                                                                 // AfterLabelEdit either turns it into a real
                                                                 // directory or removes it.
                                                                 TreeNode newTn = new TreeNode("Neues Verzeichnis", 0, 0);

                                                                 // A directory gets the placeholder as its first
                                                                 // child; a file gets it right after itself in the
                                                                 // parent's list, which is the same directory.
                                                                 if (((FileEntryWithData)tn.Tag).File.IsDirectory)
                                                                 {                                         
                                                                     tn.Nodes.Insert(0, newTn);
                                                                     tn.ExpandAll();
                                                                 }
                                                                 else
                                                                 {
                                                                     tn.Parent.Nodes.Insert(tn.Parent.Nodes.IndexOf(tn) + 1, newTn);
                                                                     tn.ExpandAll();
                                                                     tn.Parent.ExpandAll();
                                                                 }
                                                                 // Starting the edit immediately lets the user type
                                                                 // the name; the directory is created only when the
                                                                 // edit is committed.
                                                                 newTn.BeginEdit();
                                                             }
                                                         },
                                                         (cmd) =>
                                                         {
                                                             return this.getSelectedDirectoryEntry() != null;
                                                         },
                                                         Keys.None);

            ControlCommand.FillContextMenuStrip(this, this.contextMenuStrip1);
        }

        /// <summary>
        /// Returns the tag of the selected directory, or the parent's tag when the selection is a
        /// file. Returns null when nothing is selected or the selected node is untagged.
        /// </summary>
        private FileEntryWithData getSelectedDirectoryEntry()
        {
            TreeNode tn = this.treeView1.SelectedNode;
            if (tn != null)
            {
                FileEntryWithData fe = tn.Tag as FileEntryWithData;
                if (fe != null)
                {
                    if (fe.File.IsDirectory)
                    {
                        return fe;
                    }
                    else
                    {
                        tn = tn.Parent;
                        return tn.Tag as FileEntryWithData;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the selected node's tag whatever its kind, or null when nothing is selected or
        /// the node is untagged.
        /// </summary>
        private FileEntryWithData getSelectedFileEntry()
        {
            TreeNode tn = this.treeView1.SelectedNode;
            if (tn != null)
            {
                return tn.Tag as FileEntryWithData;
            }
            return null;
        }

        private ControlCommand cmdDelete;
        private ControlCommand cmdCreateDirectory;


        /// <summary>
        /// Appends the commands in a fixed order, delete first, then create directory.
        /// </summary>
        public void GetControlCommands(List<ControlCommand> result)
        {
            result.Add(this.cmdDelete);
            result.Add(this.cmdCreateDirectory);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.enforceReloadNode(null);
        }

        private void FileExplorerTree_Load(object sender, EventArgs e)
        {   
        }

        /// <summary>
        /// Right-aligns controls in the top row from right to left, keeping each control's Y
        /// position and forcing a height of 22. Example: with a client width of 385 the first
        /// 22-wide control lands at x = 382 - 22 = 360, and the next one at 360 - 3 - 22 = 335.
        /// </summary>
        public void addTopBarItem(Control ctrl)
        {
            int xOffset, yOffset;
            yOffset = ctrl.Location.Y;
            xOffset = this.ClientSize.Width - 3;

            if (lastAddedControl != null)
            {
                xOffset = lastAddedControl.Location.X - 3;
            }

            ctrl.Height = 22;
            ctrl.Location = new System.Drawing.Point(xOffset - ctrl.Width, yOffset);
            ctrl.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.Controls.Add(ctrl);
            lastAddedControl = ctrl;
        }

        /// <summary>
        /// Styles btn as a flat 22x22 button with a balloon tooltip, and hooks clicked when it is
        /// given. The returned action updates the tooltip later; a null title or text keeps the
        /// value passed here.
        /// </summary>
        private Action<string, string> configureButton(Button btn, Image img, string toolTipTitle, string toolTipText, Action clicked)
        {
            if (img != null)
            {
                btn.Image = img;
            }
            btn.Size = new System.Drawing.Size(22, 22);
            btn.FlatStyle = FlatStyle.Flat;
            btn.FlatAppearance.BorderSize = 0;
            ToolTip tt = new ToolTip();
            tt.AutoPopDelay = 15000;
            tt.InitialDelay = 500;
            tt.IsBalloon = true;
            tt.ReshowDelay = 100;
            tt.ToolTipIcon = ToolTipIcon.Info;
            tt.ToolTipTitle = toolTipTitle;

            tt.SetToolTip(btn, toolTipText);

            if (clicked != null)
            {
                btn.Click += (a, b) =>
                {
                    if (clicked != null)
                    {
                        clicked();
                    }
                };
            }
            return (title, text) =>
            {
                if (title == null)
                {
                    title = toolTipTitle;
                }
                if (text == null)
                {
                    text = toolTipText;
                }
                tt.ToolTipTitle = title;
                tt.SetToolTip(btn, text);
            };

        }

        /// <summary>
        /// Same as configureButton, but also places the button in the top bar and returns the
        /// tooltip updater.
        /// </summary>
        protected Action<string, string> addTopBarButton(Button btn, Image img, string toolTipTitle, string toolTipText, Action clicked)
        {
            Action<string, string> ret = configureButton(btn, img, toolTipTitle, toolTipText, clicked);
            
            this.addTopBarItem(btn);
            return ret;
        }


        private ComboBox optionsCombo;

        /// <summary>
        /// Reads the combo through a blocking Invoke, so the value is correct even when read from a
        /// queued job. Returns null when no combo exists or it has no items.
        /// </summary>
        public object SelectedOption
        {
            get
            {
                object ret = null;
                this.Invoke(new Action(() =>
                {
                    if (optionsCombo != null && optionsCombo.Items.Count > 0)
                    {
                        ret = optionsCombo.SelectedItem;
                    }
                }));
                return ret;
            }
        }

        /// <summary>
        /// Each call removes any existing combo before optionally building a new one, so repeated
        /// calls replace it rather than stacking combos.
        /// </summary>
        public void enableOptionsCombo(bool f, Action<object> itemSelected, params object[] items)
        {
            if (this.optionsCombo != null)
            {
                this.Controls.Remove(this.optionsCombo);
                this.optionsCombo = null;
            }
            if (f)
            {
                this.optionsCombo = new System.Windows.Forms.ComboBox();
                this.optionsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.optionsCombo.BackColor = Color.DimGray;
                this.optionsCombo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                this.optionsCombo.ForeColor = System.Drawing.SystemColors.Info;

                this.optionsCombo.Location = new System.Drawing.Point(0, 1);

                this.optionsCombo.Items.AddRange(items);
                if (this.optionsCombo.Items.Count > 0)
                {
                    // The first item is selected before the handler is attached, so itemSelected
                    // is not called for that initial choice.
                    this.optionsCombo.SelectedIndex = 0;
                }

                this.optionsCombo.SelectedIndexChanged += (a, b) =>
                {
                    if (itemSelected != null)
                    {
                        itemSelected(((ComboBox)a).SelectedItem);
                    }
                };
                                
                addTopBarItem(optionsCombo);
            }
        }

        Button changeDirectoryButton;
        /// <summary>
        /// Removes any previous button, then adds a new one to the top bar when f is true.
        /// </summary>
        public void enableChangeDirectoryButton(bool f, Action clicked)
        {
            if (changeDirectoryButton != null)
            {
                this.Controls.Remove(changeDirectoryButton);
                changeDirectoryButton = null;
            }
            if (f)
            {
                changeDirectoryButton = new Button();

                addTopBarButton(changeDirectoryButton, zaltalin.Properties.Resources.Icons_05, "Verzeichnis wechseln", "Wechseln des aktuellen Verzeichnisses", clicked);
            }
        }

        Button homeButton;
        /// <summary>
        /// Removes any previous button, then adds a new one to the top bar when f is true.
        /// </summary>
        public void enableHomeButton(bool f, Action clicked)
        {
            if (homeButton != null)
            {
                this.Controls.Remove(homeButton);
                homeButton = null;
            }
            if (f)
            {
                homeButton = new Button();

                addTopBarButton(homeButton, zaltalin.Properties.Resources.Icons_03, "Startverzeichnis", "Zurück zum Startverzeichnis", clicked);
            }
        }

        ButtonCombo orderButton;
        /// <summary>
        /// Replaces any previous order button. Passing null items uses the four sort labels.
        /// defaultItem is matched by ToString, and if nothing matches the first item is selected.
        /// Unlike the options combo, changed is called once right away with the initial selection.
        /// </summary>
        public void enableOrderButton(bool f, Action<object> changed, string defaultItem, params object[] items)
        {
            if (this.orderButton != null)
            {
                this.Controls.Remove(this.orderButton);
                this.orderButton = null;
            }
            if (f)
            {
                if (items == null)
                {
                    items = new String[] { SortNameAscending, SortNameDescending, SortDateAscending, SortDateDescending };
                }
                this.orderButton = new ButtonCombo();
                this.orderButton.Items.AddRange(items);

                if (defaultItem != null)
                {
                    object sel = this.orderButton.Items.Where((i) => { return i.ToString() == defaultItem.ToString(); }).FirstOrDefault();
                    if (sel != null)
                    {
                        this.orderButton.SelectedItem = sel;
                    }
                }

                if (this.orderButton.SelectedItem == null)
                {
                    this.orderButton.SelectedIndex = 0;
                }

                this.orderButton.SelectedIndexChanged += (a, b) =>
                {
                    if (changed != null)
                    {
                        changed(this.orderButton.SelectedItem);
                    }
                };
                if (changed != null)
                {
                    changed(this.orderButton.SelectedItem);
                }

                // The click action is empty; changes are reported only through
                // SelectedIndexChanged.
                addTopBarButton(orderButton, zaltalin.Properties.Resources.Icons_07, "Sortierung", "Nach verschiedenen Kriterien sortieren", () => { });
            }
        }
    }
}

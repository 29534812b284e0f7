/*
 * A Windows Forms dialog that searches map folders, or removable and CD drives on request, for map
 * files on a background thread. It lists them in a tree under lazily created vendor nodes, and the
 * user picks one map or a vendor group to send to a phone. The constructor turns the vendor flags
 * into checkbox states and calls search(). search() stops any running search, rebuilds the root
 * node and starts searchSync(), which walks each directory through tryFillGvg() and
 * tryFillSwiss(). The UI thread and the search thread share mStopSearch, mVendors and
 * mSearchRemoveableDrives. Selecting a node drives getMapEntries(), and the start button exports
 * the chosen maps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using dradevex.gui;
using zaltalin;
using dradevex.map;
using dradevex.util;
using dradevex;
using dradevex.io;
using System.Text;
using dradevex.Threading;
using System.IO;
using dradevex.main;

namespace dradevex {
  public class MapTree : AmForm {

    /// <summary>
    /// Each value is a separate bit, so several vendors can be combined in mVendors and tested one
    /// at a time with a bitwise AND.
    /// </summary>
    public enum MapVendor_t {
      eMapVendorKompass = 0x01,
      eMapVendorSwiss = 0x02, 
      eMapVendorAlpenverein = 0x04
    };

    private TreeView treeView1;
    private TreeNode root;
    private TreeNode kompass;
    private TreeNode alpenverein;
    private TreeNode swisstopo;
    private Button mStart;
    private Button mCancel;
    private ImageList imageList1;
    private Label info;
    private Button mLocSearch;
    private Label mLoc;
    private ProgressBar mProgress;
    private Label mProgressText;
    private Button mSearchCancel;
    private IContainer components;
    private Button button1;
    /// <summary>
    /// The set of vendor bits that the search includes. The checkbox handlers change it, and the
    /// search thread reads it again for each directory and each file.
    /// </summary>
    private MapVendor_t mVendors;
    private Button searchBtn;
    private Button searchCDBtn;
    private Panel groupBox1;
    private CheckBox chkAv;
    private CheckBox chkSwiss;
    private CheckBox chkKompass;
    private Label label1;
    /// <summary>
    /// Creates a vendor node under root the first time it is asked for and caches it in its field.
    /// search() nulls these fields so a new tree gets new vendor nodes. Any value that is not a
    /// single known bit, such as a combination, returns root itself.
    /// </summary>
    private TreeNode getVendorNode(MapVendor_t v) {
      switch( v ) {
        case MapVendor_t.eMapVendorKompass:
          if( kompass == null ) {
            kompass = new TreeNode("Kompass", 4, 4);
            this.addTreeViewNode(root, kompass);
          }
          return kompass;

        case MapVendor_t.eMapVendorSwiss:
          if( swisstopo == null ) {
            swisstopo = new TreeNode("Swiss Map", 3, 3);
            this.addTreeViewNode(root, swisstopo);
          }
          return swisstopo;

        case MapVendor_t.eMapVendorAlpenverein:
          if( alpenverein == null ) {
            alpenverein = new TreeNode("Alpenverein", 1, 1);
            this.addTreeViewNode(root, alpenverein);
          }
          return alpenverein;

      }
      return root;
    }

    public MapTree(MapVendor_t v) {
      mVendors = v;
      InitializeComponent();
      // Replaces the designer's 16x16 size and is set before any image is added. The order of the
      // Add calls fixes the indices used by the TreeNode constructors: 0 map (the tree default), 1
      // Alpenverein, 2 root, 3 Swiss, 4 Kompass.
      imageList1.ImageSize = new Size(24, 24);
      imageList1.Images.Add(ImageManager.me().GetIcon("map24.png"));
      imageList1.Images.Add(ImageManager.me().GetIcon("av24.png"));
      imageList1.Images.Add(ImageManager.me().GetIcon("apemap24.png"));
      imageList1.Images.Add(ImageManager.me().GetIcon("swiss24.png"));
      imageList1.Images.Add(ImageManager.me().GetIcon("kompass24.png"));
      // Stays disabled until a selection yields at least one map entry.
      mStart.Enabled = false;

      // Example: v = Kompass | Alpenverein = 0x05 checks Kompass and Alpenverein and leaves Swiss
      // unchecked. Checking a box fires its handler, which sets the same bit that is already in
      // mVendors.
      chkKompass.Checked = ( v & MapVendor_t.eMapVendorKompass ) > 0;
      chkSwiss.Checked = ( v & MapVendor_t.eMapVendorSwiss ) > 0;
      chkAv.Checked = ( v & MapVendor_t.eMapVendorAlpenverein ) > 0;

      search();
    }


    private void search() {
      // A running search is asked to stop and given 2 s, then aborted and given 1 s more. If it is
      // still alive, the error is logged and no new search starts, so the old tree stays as it is.
      if( mSearchThread != null && mSearchThread.IsAlive ) {
        try {
          mStopSearch = true;
          if( mSearchThread.Join(2000) == false ) {
            mSearchThread.Abort();
            mSearchThread.Join(1000);
            if( mSearchThread.IsAlive ) {
              throw new Exception("Suche läuft nocht!");
            }
          }
        }
        catch( Exception e ) {
          Log.logErrorUi("Fehler beim Stoppen des Karten-Suchvorgangs!\n" + e.Message);
          return;
        }
      }

      // The cached vendor nodes must be nulled together with the tree, otherwise getVendorNode
      // would return nodes that are no longer in the view.
      treeView1.Nodes.Clear();
      swisstopo = null;
      kompass = null;
      alpenverein = null;
      root = new TreeNode("Karten", 2, 2);
      treeView1.Nodes.Add(root);

      // The scan runs off the UI thread, so the dialog stays usable and the cancel button can set
      // mStopSearch.
      mSearchThread = new ProtectedThread(new ThreadStart(searchSync));
      mSearchThread.Start();
    }

    /// <summary>
    /// Set only by the CD button. It applies to a single search and is reset at the end of
    /// searchSync.
    /// </summary>
    bool mSearchRemoveableDrives = false;
    private ProtectedThread mSearchThread = null;
    private bool mStopSearch = false;

    private void searchSync() {
      ArrayList dirs = new ArrayList();

      // The stop flag is reset on the new thread, after search() has finished waiting for the old
      // one.
      mStopSearch = false;
      mSearchCancel.setVisible(true);
      if( mSearchRemoveableDrives ) {
        string removeableDrives = LogicalDriveManagement.getDriveLetters(LogicalDriveManagement.DriveType.Removable,
                                                                          LogicalDriveManagement.DriveType.CD,
                                                                          false);
        // Each returned drive letter becomes a drive root path, for example 'E' gives "E:\".
        foreach( char d in removeableDrives ) {
          String dirName = String.Concat(d, ":\\");
          dirs.Add(dirName);
        }
      } else {
        foreach( String s in MapSearchPathes.me().GetDirectories() ) {
          dirs.Add(s);
        }
      }

      // Missing directories are skipped, and an exception in one directory is logged before the
      // loop moves on to the next. The stop flag is checked only after a whole directory is done.
      foreach( string s in dirs ) {
        try {
          if( Directory.Exists(s) == false ) continue;
          mProgressText.setText("Durchsuche " + s);
          mProgress.setProgressValue(0);
          // Kompass and Alpenverein maps are both .gvg files, so one scan covers both. tryFillGvg
          // then keeps only the entries whose vendor bit is set.
          if( (mVendors & ( MapVendor_t.eMapVendorAlpenverein | MapVendor_t.eMapVendorKompass )) != 0 )
            tryFillGvg(s);
          if( (mVendors & MapVendor_t.eMapVendorSwiss) != 0 )
            tryFillSwiss(s);
        }
        catch( Exception e ) {
          Log.logErrorNoUi("Fehler beim Karten Laden: " + e);
        }
        if( mStopSearch ) break;
      }
      mProgressText.setText("");
      mProgress.setProgressValue(0);
      mSearchCancel.setVisible(false);
      mSearchRemoveableDrives = false;

      // root has children only if at least one vendor node was created, which happens only when a
      // map was added.
      if( root.Nodes.Count == 0 ) {
        string msg = "\r\n" +
                     "Es wurden keine Karten gefunden!\r\n" +
                     "Möglicherweise sind deine Kartenverzeichnisse nicht korrekt eingestellt.\r\n\r\n" +
                     "Du kannst die Verzeichnisse einstellen indem du den Button 'Kartenverz.' auswählst.\r\n\r\n" +
                     "Falls du deine Karten auf einer CD/DVD verwenden willst, wähle bitte 'CD durchsuchen'.\r\n\r\n";
        MessageBox.Show(msg, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    /// <summary>
    /// Collects .xol files whose full path contains "map" (case-sensitive) and builds each entry
    /// from its path inside the folder returned by FileCache.getFolderCached. The copy question is
    /// asked at most once per call. Answering No drops all Swiss maps for this directory, because
    /// the method returns before any node is added.
    /// </summary>
    void tryFillSwiss(string path) {
      List<string> l = new List<string>();

      FileUtil.getFiles(path, true, new string[] { ".xol" }, -1, l);

      bool checkCachingQuestion = true;
      List<string> lToBeCached = new List<string>();


      foreach( string s in l ) {
        if( s.IndexOf("map") != -1 ) {
          string folder = Path.GetDirectoryName(s);
          bool needCaching = FileCache.isCopyingRequired(folder);

          if( needCaching && checkCachingQuestion ) {
            string msg = "Um Swiss Topo Karten verarbeiten zu können ist es notwendig, die Kartendateien auf deine Festplatte zu kopieren.\n" +
                         "Das kann einige Minuten dauern.\n\nFortfahren?";
            if( MessageBox.Show(msg, "Frage", MessageBoxButtons.YesNo) != DialogResult.Yes ) {
              return;
            }

            checkCachingQuestion = false;
          }
          lToBeCached.Add(Path.Combine(FileCache.getFolderCached(folder), Path.GetFileName(s)));

        }
      }

      // A map that fails to load is logged and skipped. The stop flag is checked only after a
      // successful add.
      foreach( string s in lToBeCached ) {
        try {
          MapEntry entry = new MapEntry(s);
          TreeNode node = new TreeNode(entry.ToString());
          node.Tag = entry;
          this.addTreeViewNode(getVendorNode(MapVendor_t.eMapVendorSwiss), node);
          if( mStopSearch ) break;
        }
        catch( Exception e ) {
          Log.logErrorNoUi("Fehler beim Laden einer Swiss Map Karte: " + e);
        }
      }
      ControlEx.expandAllTreeView(treeView1);
    }


    /// <summary>
    /// The progress maximum is the number of .gvg files, and each file sets the value to its index
    /// before it is processed. For 3 files the bar shows 0, 1, 2, and searchSync resets it
    /// afterwards. Entries from other vendors, or from vendors that are not selected, create no
    /// node.
    /// </summary>
    void tryFillGvg(string path) {
      List<string> l = new List<string>();

      FileUtil.getFiles(path, true, new string[] { ".gvg" }, -1, l);

      mProgress.setProgressMaximum(l.Count);
      int posIdx = 0;
      foreach( string s in l ) {
        try {
          mProgress.setProgressValue(posIdx);
          MapEntry entry = new MapEntry(s);
          TreeNode node = new TreeNode(entry.ToString());
          node.Tag = entry;
          switch( entry.Vendor ) {
            case MapVendors.eMapVendorKompass:
              if( (mVendors & MapVendor_t.eMapVendorKompass) > 0 )
                this.addTreeViewNode(getVendorNode(MapVendor_t.eMapVendorKompass), node);
              break;
            case MapVendors.eMapVendorAlpenverein:
              if( (mVendors & MapVendor_t.eMapVendorAlpenverein) > 0 )
                this.addTreeViewNode(getVendorNode(MapVendor_t.eMapVendorAlpenverein), node);
              break;
          }
          // The break leaves the loop before the tree is expanded and before posIdx is advanced.
          if( mStopSearch ) break;
          ControlEx.expandAllTreeView(treeView1);
        }
        catch( Exception error ) {
          Log.logErrorNoUi(error.ToString());
        }
        posIdx++;
      }
    }

    INamedLocation mLocation;

    /// <summary>
    /// Walks the whole subtree recursively. Map nodes turn green when the location lies inside
    /// their rectangle and red when it does not, and a null location sets them back to black. Nodes
    /// without a MapEntry tag keep their colour, but their children are still visited.
    /// </summary>
    void updateLocation(TreeNode node, INamedLocation loc) {
      foreach( TreeNode iter in node.Nodes ) {
        if( iter.Tag != null ) {
          if( iter.Tag is MapEntry) {
            if( loc == null ) {
              iter.ForeColor = Color.Black;
            }
            else {
              MapEntry me = (MapEntry)iter.Tag;
              Coordinate c = loc.getCoordinate();
              bool isInside = c.contains(me.TopLeft, me.BottomRight);
              iter.ForeColor = isInside ? Color.Green : Color.Red;
            }
          }
        }
        updateLocation(iter, loc);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if( disposing && ( components != null ) ) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.treeView1 = new System.Windows.Forms.TreeView();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.mStart = new System.Windows.Forms.Button();
      this.mCancel = new System.Windows.Forms.Button();
      this.info = new System.Windows.Forms.Label();
      this.mLoc = new System.Windows.Forms.Label();
      this.mLocSearch = new System.Windows.Forms.Button();
      this.mProgress = new System.Windows.Forms.ProgressBar();
      this.mProgressText = new System.Windows.Forms.Label();
      this.mSearchCancel = new System.Windows.Forms.Button();
      this.button1 = new System.Windows.Forms.Button();
      this.searchBtn = new System.Windows.Forms.Button();
      this.searchCDBtn = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.Panel();
      this.label1 = new System.Windows.Forms.Label();
      this.chkAv = new System.Windows.Forms.CheckBox();
      this.chkSwiss = new System.Windows.Forms.CheckBox();
      this.chkKompass = new System.Windows.Forms.CheckBox();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // treeView1
      // 
      this.treeView1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right) ) );
      this.treeView1.ImageIndex = 0;
      this.treeView1.ImageList = this.imageList1;
      this.treeView1.Location = new System.Drawing.Point(8, 62);
      this.treeView1.Name = "treeView1";
      this.treeView1.SelectedImageIndex = 0;
      this.treeView1.Size = new System.Drawing.Size(464, 366);
      this.treeView1.TabIndex = 0;
      this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
      // 
      // imageList1
      // 
      this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
      this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // mStart
      // 
      this.mStart.Anchor = ( (System.Windows.Forms.AnchorStyles)( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) ) );
      this.mStart.BackColor = System.Drawing.Color.Green;
      this.mStart.ForeColor = System.Drawing.Color.White;
      this.mStart.Location = new System.Drawing.Point(488, 217);
      this.mStart.Name = "mStart";
      this.mStart.Size = new System.Drawing.Size(104, 43);
      this.mStart.TabIndex = 1;
      this.mStart.Text = "auf\'s Handy >>";
      this.mStart.UseVisualStyleBackColor = false;
      this.mStart.Click += new System.EventHandler(this.mStart_Click);
      // 
      // mCancel
      // 
      this.mCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) ) );
      this.mCancel.Location = new System.Drawing.Point(488, 102);
      this.mCancel.Name = "mCancel";
      this.mCancel.Size = new System.Drawing.Size(104, 24);
      this.mCancel.TabIndex = 2;
      this.mCancel.Text = "Schließen";
      this.mCancel.Click += new System.EventHandler(this.mCancel_Click);
      // 
      // info
      // 
      this.info.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right) ) );
      this.info.BackColor = System.Drawing.SystemColors.ControlDark;
      this.info.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.info.ForeColor = System.Drawing.SystemColors.Info;
      this.info.Location = new System.Drawing.Point(8, 459);
      this.info.Name = "info";
      this.info.Size = new System.Drawing.Size(464, 104);
      this.info.TabIndex = 3;
      // 
      // mLoc
      // 
      this.mLoc.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.mLoc.Location = new System.Drawing.Point(8, 431);
      this.mLoc.Name = "mLoc";
      this.mLoc.Size = new System.Drawing.Size(360, 24);
      this.mLoc.TabIndex = 4;
      this.mLoc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // mLocSearch
      // 
      this.mLocSearch.Location = new System.Drawing.Point(368, 431);
      this.mLocSearch.Name = "mLocSearch";
      this.mLocSearch.Size = new System.Drawing.Size(104, 24);
      this.mLocSearch.TabIndex = 5;
      this.mLocSearch.Text = "Nach Ort filtern";
      this.mLocSearch.Click += new System.EventHandler(this.mLocSearch_Click);
      // 
      // mProgress
      // 
      this.mProgress.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right) ) );
      this.mProgress.Location = new System.Drawing.Point(8, 598);
      this.mProgress.Name = "mProgress";
      this.mProgress.Size = new System.Drawing.Size(464, 16);
      this.mProgress.TabIndex = 6;
      // 
      // mProgressText
      // 
      this.mProgressText.Anchor = ( (System.Windows.Forms.AnchorStyles)( (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) ) );
      this.mProgressText.Location = new System.Drawing.Point(8, 567);
      this.mProgressText.Name = "mProgressText";
      this.mProgressText.Size = new System.Drawing.Size(360, 24);
      this.mProgressText.TabIndex = 7;
      this.mProgressText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // mSearchCancel
      // 
      this.mSearchCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) ) );
      this.mSearchCancel.Location = new System.Drawing.Point(368, 571);
      this.mSearchCancel.Name = "mSearchCancel";
      this.mSearchCancel.Size = new System.Drawing.Size(104, 24);
      this.mSearchCancel.TabIndex = 8;
      this.mSearchCancel.Text = "Suche abbrechen";
      this.mSearchCancel.Visible = false;
      this.mSearchCancel.Click += new System.EventHandler(this.mSearchCancel_Click);
      // 
      // button1
      // 
      this.button1.Anchor = ( (System.Windows.Forms.AnchorStyles)( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) ) );
      this.button1.Location = new System.Drawing.Point(488, 72);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(104, 24);
      this.button1.TabIndex = 9;
      this.button1.Text = "Kartenverz.";
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // searchBtn
      // 
      this.searchBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) ) );
      this.searchBtn.Location = new System.Drawing.Point(488, 10);
      this.searchBtn.Name = "searchBtn";
      this.searchBtn.Size = new System.Drawing.Size(104, 24);
      this.searchBtn.TabIndex = 10;
      this.searchBtn.Text = "Erneut Suchen";
      this.searchBtn.Click += new System.EventHandler(this.searchBtn_Click);
      // 
      // searchCDBtn
      // 
      this.searchCDBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) ) );
      this.searchCDBtn.Location = new System.Drawing.Point(488, 40);
      this.searchCDBtn.Name = "searchCDBtn";
      this.searchCDBtn.Size = new System.Drawing.Size(104, 24);
      this.searchCDBtn.TabIndex = 11;
      this.searchCDBtn.Text = "CD durchsuchen";
      this.searchCDBtn.Click += new System.EventHandler(this.searchCDBtn_Click);
      // 
      // groupBox1
      // 
      this.groupBox1.BackColor = System.Drawing.Color.Gray;
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.chkAv);
      this.groupBox1.Controls.Add(this.chkSwiss);
      this.groupBox1.Controls.Add(this.chkKompass);
      this.groupBox1.Location = new System.Drawing.Point(9, 1);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(462, 60);
      this.groupBox1.TabIndex = 12;
      // 
      // label1
      // 
      this.label1.BackColor = System.Drawing.Color.Gray;
      this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
      this.label1.Location = new System.Drawing.Point(5, 39);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(456, 21);
      this.label1.TabIndex = 14;
      this.label1.Text = "Wähle eine Karte aus und drücke danach den grünen \"auf\'s Handy\" Button";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // chkAv
      // 
      this.chkAv.AutoSize = true;
      this.chkAv.ForeColor = System.Drawing.Color.White;
      this.chkAv.Location = new System.Drawing.Point(166, 11);
      this.chkAv.Name = "chkAv";
      this.chkAv.Size = new System.Drawing.Size(82, 17);
      this.chkAv.TabIndex = 2;
      this.chkAv.Text = "Alpenverein";
      this.chkAv.UseVisualStyleBackColor = true;
      this.chkAv.CheckedChanged += new System.EventHandler(this.chkAv_CheckedChanged);
      // 
      // chkSwiss
      // 
      this.chkSwiss.AutoSize = true;
      this.chkSwiss.ForeColor = System.Drawing.Color.White;
      this.chkSwiss.Location = new System.Drawing.Point(83, 10);
      this.chkSwiss.Name = "chkSwiss";
      this.chkSwiss.Size = new System.Drawing.Size(77, 17);
      this.chkSwiss.TabIndex = 1;
      this.chkSwiss.Text = "Swiss Map";
      this.chkSwiss.UseVisualStyleBackColor = true;
      this.chkSwiss.Visible = false;
      this.chkSwiss.CheckedChanged += new System.EventHandler(this.chkSwiss_CheckedChanged);
      this.chkSwiss.Enabled = false;
      // 
      // chkKompass
      // 
      this.chkKompass.AutoSize = true;
      this.chkKompass.ForeColor = System.Drawing.Color.White;
      this.chkKompass.Location = new System.Drawing.Point(8, 10);
      this.chkKompass.Name = "chkKompass";
      this.chkKompass.Size = new System.Drawing.Size(69, 17);
      this.chkKompass.TabIndex = 0;
      this.chkKompass.Text = "Kompass";
      this.chkKompass.UseVisualStyleBackColor = true;
      this.chkKompass.CheckedChanged += new System.EventHandler(this.chkKompass_CheckedChanged);
      // 
      // MapTree
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(600, 630);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.searchCDBtn);
      this.Controls.Add(this.searchBtn);
      this.Controls.Add(this.button1);
      this.Controls.Add(this.mSearchCancel);
      this.Controls.Add(this.mProgressText);
      this.Controls.Add(this.mProgress);
      this.Controls.Add(this.mLocSearch);
      this.Controls.Add(this.mLoc);
      this.Controls.Add(this.info);
      this.Controls.Add(this.mCancel);
      this.Controls.Add(this.mStart);
      this.Controls.Add(this.treeView1);
      this.Name = "MapTree";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Karten Liste";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Start is enabled only when getMapEntries returns a non-empty list. The info box shows the
    /// tooltip of the selected map, or is blanked for root and vendor nodes.
    /// </summary>
    private void treeView1_AfterSelect(object sender, TreeViewEventArgs e) {
      List<MapEntry> selection = getMapEntries(e.Node);
      mStart.Enabled = selection != null && selection.Count > 0;

      setInfo(getMapEntry(e.Node));
    }

    void setInfo(MapEntry entry) {
      info.Text = "";
      if( entry != null ) {
        info.Text = entry.getTooltip();
      }
    }

    void setLocation(INamedLocation loc) {
      mLocation = loc;
      if( mLocation != null ) {
        mLoc.Text = loc.ToString();
      } else {
        mLoc.Text = "";
      }
      updateLocation(root, mLocation);
    }
    private void mLocSearch_Click(object sender, EventArgs e) {
      AreaAndCenter area = RegionSelection.getRegion(null);

      // Only the centre of the selected area is used to colour the tree.
      setLocation(area.CenterLocation);
    }

    private void mSearchCancel_Click(object sender, EventArgs e) {
      // Only sets the flag. The search loops poll it, so the search ends after the current file or
      // directory.
      mStopSearch = true;
    }

    MapEntry getMapEntry(TreeNode node) {
      if( node.Tag == null ) return null;
      return node.Tag as MapEntry;
    }

    /// <summary>
    /// Keeps the selected entry itself, plus every other entry whose rectangle encloses the
    /// selected one (edges may be equal) and whose scale differs by at least 5 %. Example: with a
    /// selected scale of 25000, an entry of 50000 gives a ratio of 0.5 and is kept, while 25500
    /// gives 0.98 and is dropped. An entry with scale 0 gives a ratio of 0 and is kept.
    /// </summary>
    List<MapEntry> filterEntries(MapEntry mapEntry, List<MapEntry> entries) {
      Coordinate tl = mapEntry.getTopLeft();
      Coordinate br = mapEntry.getBottomRight();
      double scale = mapEntry.Scale;


      List<MapEntry> filteredEntries = new List<MapEntry>();
      foreach( MapEntry e in entries ) {
        if( !ReferenceEquals(e, mapEntry) ) {
          Coordinate etl = e.getTopLeft();
          if( etl.getLongitude() > tl.getLongitude() || etl.getLatitude() < tl.getLatitude() ) continue;
          Coordinate ebr = e.getBottomRight();
          if( ebr.getLongitude() < br.getLongitude() || ebr.getLatitude() > br.getLatitude() ) continue;

          double es = e.Scale;

          double diff = 0;
          if( es != 0 ) {
            diff = scale / es;
          }

          if( diff > .95 && diff < 1.05 ) continue;
        }
        filteredEntries.Add(e);
      }
      return filteredEntries;
    }

    /// <summary>
    /// For a map node, it returns the map alone, or, for a group map, the filtered group siblings.
    /// For any other node, it returns its children only if every child is a group map. Any other
    /// child makes the result null, which is the case for root because its children are vendor
    /// nodes. A node without children gives an empty list.
    /// </summary>
    List<MapEntry> getMapEntries(TreeNode node) {
      List<MapEntry> ret = new List<MapEntry>();

      MapEntry me = getMapEntry(node);
      if( me != null ) {
        if( me.mGroup ) {
          List<MapEntry> entries = new List<MapEntry>();
          // The siblings include the selected node itself, which filterEntries keeps by reference.
          foreach( TreeNode n in node.Parent.Nodes ) {
            MapEntry e = getMapEntry(n);
            if( e != null && e.mGroup ) entries.Add(e);
          }
          return filterEntries(me, entries);
        } else {
          ret.Add(me);
          return ret;
        }
      }


      if( node.Nodes.Count > 0 ) {
        foreach( TreeNode n in node.Nodes ) {
          MapEntry e = getMapEntry(n);
          if( e == null ) {
            return null;
          }
          if( e.mGroup == false ) {
            return null;
          }
          ret.Add(e);
        }
      }
      return ret;
    }

    private void mStart_Click(object sender, EventArgs e) {
      List<MapEntry> selection = getMapEntries(treeView1.SelectedNode);
      if( selection == null ) return;

      MapEntry currEntry = getMapEntry(treeView1.SelectedNode);
      // The user is asked only when a group map was selected and other scales cover its area.
      // Answering No reduces the export to the selected map alone.
      if( currEntry != null && currEntry.mGroup && selection.Count > 1 ) {
        StringBuilder sb = new StringBuilder();
        sb.Append("Zu der von dir ausgewählten Karte existieren folgende Karten mit anderen Maßstäben, die diesen Bereich ebenfalls abdecken:\n");
        foreach( MapEntry entry in selection ) {
          if( !Object.ReferenceEquals(entry, currEntry)) {
            sb.Append("\t" + entry.ToString() + "\n");
          }
        }
        sb.Append("\n");
        sb.Append("Wenn du diese Karten verwendest, werden Sie Ihrem Maßstab entsprechend als Zoomstufen integriert.\n\n");
        sb.Append("Willst du auch die Karten mit den anderen Maßstäben verwenden?");
        if( MessageBox.Show(sb.ToString(), "Frage", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes ) {
          selection.Clear();
          selection.Add(currEntry);
        }
      }

      // When a vendor node is selected, the first listed map supplies the export area.
      if( currEntry == null ) currEntry = selection[0];
      KoamMapExportEx_t mapExportEx = new KoamMapExportEx_t();
      Coordinate topLeft = currEntry.getTopLeft();
      Coordinate bottomRight = currEntry.getBottomRight();
      // The export area is always the rectangle of a single entry, while every selected map is
      // added with its own region and scale.
      mapExportEx.mArea = new KoamArea_t(topLeft, bottomRight);
      foreach( MapEntry entry in selection) {
        KoamWorldRegion_t reg = new KoamWorldRegion_t();
        reg.mTopLeft = entry.TopLeft;
        reg.mBottomRight = entry.BottomRight;
        KoamMapEntry_t entryAp = new KoamMapEntry_t(entry.Name, entry.getFullFileName(), entry.Scale, reg);
        mapExportEx.mMaps.Add(entryAp);
      }


     KoamScaleSteps_t scaleSteps = new KoamScaleSteps_t(mapExportEx);
      Apemap.me().mMobilePhoneSelection.ShowDialog(scaleSteps.toHash(), -1);


      }

    private void mCancel_Click(object sender, EventArgs e) {
      this.Close();
    }

    /// <summary>
    /// The map directories may have changed in the dialog, so the tree is searched again.
    /// </summary>
    private void button1_Click(object sender, EventArgs e) {
      zaltalin.MapSearchPathes.me().ShowDialog();
      search();
    }

    private void searchBtn_Click(object sender, EventArgs e) {
      search();
    }

    private void searchCDBtn_Click(object sender, EventArgs e) {
      MessageBox.Show(this, "Falls du die CD/DVD noch nicht eingelegt hast, lege sie jetzt bitte ein.", "Hinweis");
      // Must be set before search() so that searchSync scans drive roots instead of the configured
      // paths.
      mSearchRemoveableDrives = true;
      search();
    }

    /// <summary>
    /// Toggles one vendor bit. A running search reads mVendors for each directory and each file, so
    /// the change may apply partway through it. Otherwise it applies at the next search.
    /// </summary>
    private void chkKompass_CheckedChanged(object sender, EventArgs e) {
      if( chkKompass.Checked)
        mVendors |= MapVendor_t.eMapVendorKompass;
      else
        mVendors &= ~MapVendor_t.eMapVendorKompass;
    }

    /// <summary>
    /// The designer hides and disables this checkbox, so the Swiss bit normally comes only from the
    /// constructor argument.
    /// </summary>
    private void chkSwiss_CheckedChanged(object sender, EventArgs e) {
      if( chkSwiss.Checked )
        mVendors |= MapVendor_t.eMapVendorSwiss;
      else
        mVendors &= ~MapVendor_t.eMapVendorSwiss;
    }

    private void chkAv_CheckedChanged(object sender, EventArgs e) {
      if( chkAv.Checked )
        mVendors |= MapVendor_t.eMapVendorAlpenverein;
      else
        mVendors &= ~MapVendor_t.eMapVendorAlpenverein;
    }
  }
}

namespace WZStats
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::WZStats.SplashScreen1), true, true);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.linkWeapons = new DevExpress.XtraNavBar.NavBarItem();
            this.linkBodies = new DevExpress.XtraNavBar.NavBarItem();
            this.linkPropulsion = new DevExpress.XtraNavBar.NavBarItem();
            this.linkResearch = new DevExpress.XtraNavBar.NavBarItem();
            this.LinkPropulsionDamage = new DevExpress.XtraNavBar.NavBarItem();
            this.linkTerrainTable = new DevExpress.XtraNavBar.NavBarItem();
            this.linkStuctureDamage = new DevExpress.XtraNavBar.NavBarItem();
            this.linkBrain = new DevExpress.XtraNavBar.NavBarItem();
            this.linkBodyPropulsion = new DevExpress.XtraNavBar.NavBarItem();
            this.LinkRepair = new DevExpress.XtraNavBar.NavBarItem();
            this.linkContructions = new DevExpress.XtraNavBar.NavBarItem();
            this.linkFunctions = new DevExpress.XtraNavBar.NavBarItem();
            this.linkStatComp = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.linkStructures = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup5 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroup3 = new DevExpress.XtraNavBar.NavBarGroup();
            this.linkTemplates = new DevExpress.XtraNavBar.NavBarItem();
            this.linkSensor = new DevExpress.XtraNavBar.NavBarItem();
            this.linkFeatures = new DevExpress.XtraNavBar.NavBarItem();
            this.linkWeaponSounds = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup2 = new DevExpress.XtraNavBar.NavBarGroup();
            this.linkCompiler = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup4 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barLinkContainerItem1 = new DevExpress.XtraBars.BarLinkContainerItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem9 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem13 = new DevExpress.XtraBars.BarButtonItem();
            this.btCompile = new DevExpress.XtraBars.BarButtonItem();
            this.menuCheck = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barLinkContainerItem3 = new DevExpress.XtraBars.BarLinkContainerItem();
            this.linkLoadMod = new DevExpress.XtraBars.BarButtonItem();
            this.linkLoadOriginalStats = new DevExpress.XtraBars.BarButtonItem();
            this.linkLoadOneFile = new DevExpress.XtraBars.BarButtonItem();
            this.linkLoadNames = new DevExpress.XtraBars.BarButtonItem();
            this.barLinkContainerItem2 = new DevExpress.XtraBars.BarLinkContainerItem();
            this.linkEditFields = new DevExpress.XtraBars.BarButtonItem();
            this.linkSetWzPath = new DevExpress.XtraBars.BarButtonItem();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.barLinkContainerItem4 = new DevExpress.XtraBars.BarLinkContainerItem();
            this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            this.barLinkContainerItem5 = new DevExpress.XtraBars.BarLinkContainerItem();
            this.barButtonItem11 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem12 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem14 = new DevExpress.XtraBars.BarButtonItem();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.styleController1 = new DevExpress.XtraEditors.StyleController(this.components);
            this.memoLog = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.labelWZdir = new DevExpress.XtraEditors.LabelControl();
            this.labelCurFile = new DevExpress.XtraEditors.LabelControl();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.wzSaveDialog = new System.Windows.Forms.SaveFileDialog();
            this.crabSaveDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoLog.Properties)).BeginInit();
            this.xtraScrollableControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // linkWeapons
            // 
            this.linkWeapons.Caption = "Weapons";
            this.linkWeapons.Name = "linkWeapons";
            this.linkWeapons.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkWeapons_LinkClicked);
            // 
            // linkBodies
            // 
            this.linkBodies.Caption = "Bodies";
            this.linkBodies.Name = "linkBodies";
            this.linkBodies.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkBodies_LinkClicked);
            // 
            // linkPropulsion
            // 
            this.linkPropulsion.Caption = "Propulsion";
            this.linkPropulsion.Name = "linkPropulsion";
            this.linkPropulsion.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkPropulsion_LinkClicked);
            // 
            // linkResearch
            // 
            this.linkResearch.Caption = "Research";
            this.linkResearch.Name = "linkResearch";
            this.linkResearch.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkResearch_LinkClicked);
            // 
            // LinkPropulsionDamage
            // 
            this.LinkPropulsionDamage.Caption = "Propulsion Damage modifiers";
            this.LinkPropulsionDamage.Name = "LinkPropulsionDamage";
            this.LinkPropulsionDamage.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.LinkPropulsionDamage_LinkClicked);
            // 
            // linkTerrainTable
            // 
            this.linkTerrainTable.Caption = "Terrain table (speed % on terrain)";
            this.linkTerrainTable.Name = "linkTerrainTable";
            this.linkTerrainTable.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkTerrainTable_LinkClicked);
            // 
            // linkStuctureDamage
            // 
            this.linkStuctureDamage.Caption = "Stucute damage modifiers";
            this.linkStuctureDamage.Name = "linkStuctureDamage";
            this.linkStuctureDamage.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkStuctureDamage_LinkClicked);
            // 
            // linkBrain
            // 
            this.linkBrain.Caption = "Brain (Commander units)";
            this.linkBrain.Name = "linkBrain";
            this.linkBrain.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkBrain_LinkClicked);
            // 
            // linkBodyPropulsion
            // 
            this.linkBodyPropulsion.Caption = "Body-Propulsion";
            this.linkBodyPropulsion.Name = "linkBodyPropulsion";
            this.linkBodyPropulsion.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkBodyPropulsion_LinkClicked);
            // 
            // LinkRepair
            // 
            this.LinkRepair.Caption = "Repair turrets";
            this.LinkRepair.Name = "LinkRepair";
            this.LinkRepair.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.LinkRepair_LinkClicked);
            // 
            // linkContructions
            // 
            this.linkContructions.Caption = "Construction (Trucks)";
            this.linkContructions.Name = "linkContructions";
            this.linkContructions.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkContructions_LinkClicked);
            // 
            // linkFunctions
            // 
            this.linkFunctions.Caption = "Functions";
            this.linkFunctions.Name = "linkFunctions";
            this.linkFunctions.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkFunctions_LinkClicked);
            // 
            // linkStatComp
            // 
            this.linkStatComp.Caption = "Compare two WZ-files (changes logger)";
            this.linkStatComp.Name = "linkStatComp";
            this.linkStatComp.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkStatComp_LinkClicked);
            // 
            // navBarGroup1
            // 
            this.navBarGroup1.Caption = "Main stats";
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.linkWeapons),
            new DevExpress.XtraNavBar.NavBarItemLink(this.linkBodies),
            new DevExpress.XtraNavBar.NavBarItemLink(this.linkPropulsion),
            new DevExpress.XtraNavBar.NavBarItemLink(this.linkStructures)});
            this.navBarGroup1.Name = "navBarGroup1";
            // 
            // linkStructures
            // 
            this.linkStructures.Caption = "Structures";
            this.linkStructures.Name = "linkStructures";
            this.linkStructures.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkStructures_LinkClicked);
            // 
            // navBarGroup5
            // 
            this.navBarGroup5.Caption = "Research";
            this.navBarGroup5.Expanded = true;
            this.navBarGroup5.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.linkResearch),
            new DevExpress.XtraNavBar.NavBarItemLink(this.linkFunctions)});
            this.navBarGroup5.Name = "navBarGroup5";
            // 
            // navBarGroup3
            // 
            this.navBarGroup3.Caption = "Misc stats";
            this.navBarGroup3.Expanded = true;
            this.navBarGroup3.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.LinkPropulsionDamage),
            new DevExpress.XtraNavBar.NavBarItemLink(this.linkStuctureDamage),
            new DevExpress.XtraNavBar.NavBarItemLink(this.linkContructions),
            new DevExpress.XtraNavBar.NavBarItemLink(this.LinkRepair),
            new DevExpress.XtraNavBar.NavBarItemLink(this.linkTerrainTable),
            new DevExpress.XtraNavBar.NavBarItemLink(this.linkTemplates),
            new DevExpress.XtraNavBar.NavBarItemLink(this.linkSensor),
            new DevExpress.XtraNavBar.NavBarItemLink(this.linkFeatures),
            new DevExpress.XtraNavBar.NavBarItemLink(this.linkWeaponSounds)});
            this.navBarGroup3.Name = "navBarGroup3";
            // 
            // linkTemplates
            // 
            this.linkTemplates.Caption = "Templates";
            this.linkTemplates.Name = "linkTemplates";
            this.linkTemplates.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkTemplates_LinkClicked);
            // 
            // linkSensor
            // 
            this.linkSensor.Caption = "Sensors";
            this.linkSensor.Name = "linkSensor";
            this.linkSensor.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkSensor_LinkClicked);
            // 
            // linkFeatures
            // 
            this.linkFeatures.Caption = "Features ";
            this.linkFeatures.Name = "linkFeatures";
            this.linkFeatures.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkFeatures_LinkClicked);
            // 
            // linkWeaponSounds
            // 
            this.linkWeaponSounds.Caption = "Weapon Sounds";
            this.linkWeaponSounds.Name = "linkWeaponSounds";
            this.linkWeaponSounds.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkWeaponSounds_LinkClicked);
            // 
            // navBarGroup2
            // 
            this.navBarGroup2.Caption = "Tools";
            this.navBarGroup2.Expanded = true;
            this.navBarGroup2.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.linkStatComp)});
            this.navBarGroup2.Name = "navBarGroup2";
            // 
            // linkCompiler
            // 
            this.linkCompiler.Caption = "stats programming";
            this.linkCompiler.Name = "linkCompiler";
            this.linkCompiler.Visible = false;
            this.linkCompiler.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.linkCompiler_LinkClicked);
            // 
            // navBarGroup4
            // 
            this.navBarGroup4.Caption = "Stuff";
            this.navBarGroup4.Expanded = true;
            this.navBarGroup4.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.linkBodyPropulsion),
            new DevExpress.XtraNavBar.NavBarItemLink(this.linkBrain)});
            this.navBarGroup4.Name = "navBarGroup4";
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.navBarGroup1;
            this.navBarControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup1,
            this.navBarGroup5,
            this.navBarGroup3,
            this.navBarGroup2,
            this.navBarGroup4});
            this.navBarControl1.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.linkWeapons,
            this.linkBodies,
            this.linkPropulsion,
            this.linkResearch,
            this.LinkPropulsionDamage,
            this.linkTerrainTable,
            this.linkStuctureDamage,
            this.linkBrain,
            this.linkBodyPropulsion,
            this.LinkRepair,
            this.linkContructions,
            this.linkFunctions,
            this.linkStatComp,
            this.linkStructures,
            this.linkCompiler,
            this.linkWeaponSounds,
            this.linkTemplates,
            this.linkSensor,
            this.linkFeatures});
            this.navBarControl1.Location = new System.Drawing.Point(12, 76);
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.NavigationPaneGroupClientHeight = 80;
            this.navBarControl1.OptionsNavPane.ExpandedWidth = 135;
            this.navBarControl1.Size = new System.Drawing.Size(246, 530);
            this.navBarControl1.StoreDefaultPaintStyleName = true;
            this.navBarControl1.TabIndex = 0;
            this.navBarControl1.Text = "navBarControl1";
            this.navBarControl1.Click += new System.EventHandler(this.navBarControl1_Click);
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barLinkContainerItem1,
            this.barLinkContainerItem2,
            this.linkEditFields,
            this.barButtonItem3,
            this.barButtonItem4,
            this.barLinkContainerItem3,
            this.linkLoadOriginalStats,
            this.barButtonItem5,
            this.barLinkContainerItem4,
            this.barButtonItem6,
            this.linkLoadOneFile,
            this.linkLoadNames,
            this.barButtonItem9,
            this.linkSetWzPath,
            this.barLinkContainerItem5,
            this.barButtonItem11,
            this.barButtonItem12,
            this.barButtonItem13,
            this.barButtonItem14,
            this.btCompile,
            this.linkLoadMod,
            this.menuCheck});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 26;
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barLinkContainerItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLinkContainerItem3),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLinkContainerItem2)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DisableClose = true;
            this.bar2.OptionsBar.DisableCustomization = true;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.Text = "Main menu";
            // 
            // barLinkContainerItem1
            // 
            this.barLinkContainerItem1.Caption = "File";
            this.barLinkContainerItem1.Id = 0;
            this.barLinkContainerItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem3),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem9),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem13),
            new DevExpress.XtraBars.LinkPersistInfo(this.btCompile),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuCheck),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem4)});
            this.barLinkContainerItem1.Name = "barLinkContainerItem1";
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = "Open";
            this.barButtonItem3.Id = 4;
            this.barButtonItem3.Name = "barButtonItem3";
            this.barButtonItem3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem3_ItemClick);
            // 
            // barButtonItem9
            // 
            this.barButtonItem9.Caption = "Save";
            this.barButtonItem9.Id = 13;
            this.barButtonItem9.Name = "barButtonItem9";
            this.barButtonItem9.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem9_ItemClick);
            // 
            // barButtonItem13
            // 
            this.barButtonItem13.Caption = "Save as...";
            this.barButtonItem13.Id = 21;
            this.barButtonItem13.Name = "barButtonItem13";
            this.barButtonItem13.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem13_ItemClick);
            // 
            // btCompile
            // 
            this.btCompile.Caption = "Compile";
            this.btCompile.Id = 23;
            this.btCompile.ItemAppearance.Hovered.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btCompile.ItemAppearance.Hovered.Options.UseFont = true;
            this.btCompile.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btCompile.ItemAppearance.Normal.Options.UseFont = true;
            this.btCompile.ItemAppearance.Pressed.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btCompile.ItemAppearance.Pressed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btCompile.ItemAppearance.Pressed.Options.UseFont = true;
            this.btCompile.ItemAppearance.Pressed.Options.UseForeColor = true;
            this.btCompile.Name = "btCompile";
            this.btCompile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btCompile_ItemClick);
            // 
            // menuCheck
            // 
            this.menuCheck.Caption = "Check";
            this.menuCheck.Id = 25;
            this.menuCheck.Name = "menuCheck";
            this.menuCheck.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.menuCheck_ItemClick);
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "Exit";
            this.barButtonItem4.Id = 5;
            this.barButtonItem4.Name = "barButtonItem4";
            this.barButtonItem4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem4_ItemClick);
            // 
            // barLinkContainerItem3
            // 
            this.barLinkContainerItem3.Caption = "Load";
            this.barLinkContainerItem3.Id = 6;
            this.barLinkContainerItem3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.linkLoadMod),
            new DevExpress.XtraBars.LinkPersistInfo(this.linkLoadOriginalStats),
            new DevExpress.XtraBars.LinkPersistInfo(this.linkLoadOneFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.linkLoadNames)});
            this.barLinkContainerItem3.Name = "barLinkContainerItem3";
            // 
            // linkLoadMod
            // 
            this.linkLoadMod.Caption = "Load mod";
            this.linkLoadMod.Id = 24;
            this.linkLoadMod.Name = "linkLoadMod";
            this.linkLoadMod.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.linkLoadMod_ItemClick);
            // 
            // linkLoadOriginalStats
            // 
            this.linkLoadOriginalStats.Caption = "Include all original WZ stats";
            this.linkLoadOriginalStats.Id = 7;
            this.linkLoadOriginalStats.Name = "linkLoadOriginalStats";
            this.linkLoadOriginalStats.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.linkLoadOriginalStats_ItemClick);
            // 
            // linkLoadOneFile
            // 
            this.linkLoadOneFile.Caption = "Load one file (by select)";
            this.linkLoadOneFile.Id = 11;
            this.linkLoadOneFile.Name = "linkLoadOneFile";
            this.linkLoadOneFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.linkLoadOneFile_ItemClick);
            // 
            // linkLoadNames
            // 
            this.linkLoadNames.Caption = "Load names";
            this.linkLoadNames.Id = 12;
            this.linkLoadNames.Name = "linkLoadNames";
            this.linkLoadNames.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.linkLoadNames_ItemClick);
            // 
            // barLinkContainerItem2
            // 
            this.barLinkContainerItem2.Caption = "Settings";
            this.barLinkContainerItem2.Id = 1;
            this.barLinkContainerItem2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.linkEditFields),
            new DevExpress.XtraBars.LinkPersistInfo(this.linkSetWzPath)});
            this.barLinkContainerItem2.Name = "barLinkContainerItem2";
            // 
            // linkEditFields
            // 
            this.linkEditFields.Caption = "Edit fields";
            this.linkEditFields.Id = 3;
            this.linkEditFields.Name = "linkEditFields";
            this.linkEditFields.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            this.linkEditFields.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.linkEditFields_ItemClick);
            // 
            // linkSetWzPath
            // 
            this.linkSetWzPath.Caption = "Set path to WZ directory..";
            this.linkSetWzPath.Id = 15;
            this.linkSetWzPath.Name = "linkSetWzPath";
            this.linkSetWzPath.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.linkSetWzPath_ItemClick);
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.LookAndFeel.SkinName = "VS2010";
            this.barAndDockingController1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(602, 22);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 618);
            this.barDockControlBottom.Size = new System.Drawing.Size(602, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 22);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 596);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(602, 22);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 596);
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "barButtonItem5";
            this.barButtonItem5.Id = 8;
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // barLinkContainerItem4
            // 
            this.barLinkContainerItem4.Caption = "Import stat file";
            this.barLinkContainerItem4.Id = 9;
            this.barLinkContainerItem4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem6)});
            this.barLinkContainerItem4.Name = "barLinkContainerItem4";
            // 
            // barButtonItem6
            // 
            this.barButtonItem6.Caption = "barButtonItem6";
            this.barButtonItem6.Id = 10;
            this.barButtonItem6.Name = "barButtonItem6";
            // 
            // barLinkContainerItem5
            // 
            this.barLinkContainerItem5.Caption = "Edit";
            this.barLinkContainerItem5.Id = 18;
            this.barLinkContainerItem5.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem11),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem12)});
            this.barLinkContainerItem5.Name = "barLinkContainerItem5";
            // 
            // barButtonItem11
            // 
            this.barButtonItem11.Caption = "Undo last change";
            this.barButtonItem11.Id = 19;
            this.barButtonItem11.Name = "barButtonItem11";
            // 
            // barButtonItem12
            // 
            this.barButtonItem12.Caption = "Redo last change";
            this.barButtonItem12.Id = 20;
            this.barButtonItem12.Name = "barButtonItem12";
            // 
            // barButtonItem14
            // 
            this.barButtonItem14.Caption = "Rename map";
            this.barButtonItem14.Id = 22;
            this.barButtonItem14.Name = "barButtonItem14";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::WZStats.Properties.Resources.warzone2100;
            this.pictureBox1.Location = new System.Drawing.Point(311, 47);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(262, 138);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.RestoreDirectory = true;
            // 
            // styleController1
            // 
            this.styleController1.LookAndFeel.SkinName = "VS2010";
            this.styleController1.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // memoLog
            // 
            this.memoLog.Dock = System.Windows.Forms.DockStyle.Left;
            this.memoLog.Location = new System.Drawing.Point(0, 0);
            this.memoLog.MenuManager = this.barManager1;
            this.memoLog.Name = "memoLog";
            this.memoLog.Size = new System.Drawing.Size(772, 212);
            this.memoLog.TabIndex = 15;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(267, 358);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(70, 13);
            this.labelControl1.TabIndex = 16;
            this.labelControl1.Text = "Operations log";
            // 
            // labelWZdir
            // 
            this.labelWZdir.Location = new System.Drawing.Point(19, 28);
            this.labelWZdir.Name = "labelWZdir";
            this.labelWZdir.Size = new System.Drawing.Size(91, 13);
            this.labelWZdir.TabIndex = 21;
            this.labelWZdir.Text = "WZ directory path:";
            // 
            // labelCurFile
            // 
            this.labelCurFile.Location = new System.Drawing.Point(19, 47);
            this.labelCurFile.Name = "labelCurFile";
            this.labelCurFile.Size = new System.Drawing.Size(84, 13);
            this.labelCurFile.TabIndex = 22;
            this.labelCurFile.Text = "Opened file path:";
            // 
            // xtraScrollableControl1
            // 
            this.xtraScrollableControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraScrollableControl1.Controls.Add(this.memoLog);
            this.xtraScrollableControl1.Location = new System.Drawing.Point(267, 377);
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            this.xtraScrollableControl1.Size = new System.Drawing.Size(338, 229);
            this.xtraScrollableControl1.TabIndex = 27;
            // 
            // wzSaveDialog
            // 
            this.wzSaveDialog.Filter = "WZ files (*.wz)|*.wz";
            this.wzSaveDialog.RestoreDirectory = true;
            // 
            // crabSaveDialog
            // 
            this.crabSaveDialog.Filter = "WZ stat editor files (*.crab)|*.crab";
            this.crabSaveDialog.RestoreDirectory = true;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(602, 618);
            this.Controls.Add(this.xtraScrollableControl1);
            this.Controls.Add(this.labelCurFile);
            this.Controls.Add(this.labelWZdir);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.navBarControl1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "VS2010";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "MainForm";
            this.Text = "Warzone stat editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoLog.Properties)).EndInit();
            this.xtraScrollableControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraNavBar.NavBarItem linkWeapons;
        private DevExpress.XtraNavBar.NavBarItem linkBodies;
        private DevExpress.XtraNavBar.NavBarItem linkPropulsion;
        private DevExpress.XtraNavBar.NavBarItem linkResearch;
        private DevExpress.XtraNavBar.NavBarItem LinkPropulsionDamage;
        private DevExpress.XtraNavBar.NavBarItem linkTerrainTable;
        private DevExpress.XtraNavBar.NavBarItem linkStuctureDamage;
        private DevExpress.XtraNavBar.NavBarItem linkBrain;
        private DevExpress.XtraNavBar.NavBarItem linkBodyPropulsion;
        private DevExpress.XtraNavBar.NavBarItem LinkRepair;
        private DevExpress.XtraNavBar.NavBarItem linkContructions;
        private DevExpress.XtraNavBar.NavBarItem linkFunctions;
        private DevExpress.XtraNavBar.NavBarItem linkStatComp;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup5;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup3;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup2;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup4;
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem2;
        private DevExpress.XtraBars.BarButtonItem linkEditFields;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private DevExpress.XtraEditors.StyleController styleController1;
        private DevExpress.XtraNavBar.NavBarItem linkStructures;
        private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem3;
        private DevExpress.XtraBars.BarButtonItem linkLoadOriginalStats;
        private DevExpress.XtraBars.BarButtonItem linkLoadOneFile;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.MemoEdit memoLog;
        private DevExpress.XtraBars.BarButtonItem linkLoadNames;
        private DevExpress.XtraBars.BarButtonItem barButtonItem9;
        private DevExpress.XtraBars.BarButtonItem linkSetWzPath;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private DevExpress.XtraEditors.LabelControl labelCurFile;
        private DevExpress.XtraEditors.LabelControl labelWZdir;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
        private System.Windows.Forms.SaveFileDialog wzSaveDialog;
        private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem5;
        private DevExpress.XtraBars.BarButtonItem barButtonItem11;
        private DevExpress.XtraBars.BarButtonItem barButtonItem12;
        private DevExpress.XtraNavBar.NavBarItem linkCompiler;
        private DevExpress.XtraNavBar.NavBarItem linkWeaponSounds;
        private DevExpress.XtraNavBar.NavBarItem linkTemplates;
        private DevExpress.XtraBars.BarButtonItem barButtonItem13;
        private DevExpress.XtraBars.BarButtonItem barButtonItem14;
        private DevExpress.XtraBars.BarButtonItem btCompile;
        private DevExpress.XtraBars.BarButtonItem linkLoadMod;
        private System.Windows.Forms.SaveFileDialog crabSaveDialog;
        private DevExpress.XtraNavBar.NavBarItem linkSensor;
        private DevExpress.XtraBars.BarButtonItem menuCheck;
        private DevExpress.XtraNavBar.NavBarItem linkFeatures;
    }
}

/*
 * Shows one order's files in four tabbed grids: design drawings, DWG split drawings, PDF split
 * drawings and DXF files. Buttons add, create, remove, split, plot and download them. On load the
 * form fills the four header text boxes from the active drawing, titles itself from a bool
 * returned by LocalTaskListDatabase, and fills every grid. Each handler reads the header boxes at
 * click time and builds a fresh loader or manager from them. It runs its action through
 * OrderFormHelper.Operate with its own error message, and most handlers then reload the grid they
 * affect.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgDesignFileManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgSplit;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalFilesManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PDFPlotManager.PDFPlot;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList.WorkingDataGridView;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DataGridViewManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.WebServiceManager;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.TaskListFileForm
{
    /// <summary> 任务文件窗体：单据的设计图、DWG分割图、PDF分割图和DXF文件 </summary>
    public class TaskFileForm : Form
    {
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel_Header;
        private TableLayoutPanel tableLayoutPanel_Buttons;
        /// <summary>
        /// These four boxes identify the order, and every loader, manager, splitter and plotter
        /// below takes their text in this same order.
        /// </summary>
        private TextBox textBox_DanJuBianHao;
        private TextBox textBox_XiangMuBianHao;
        private TextBox textBox_XiangMuZhangHao;
        private TextBox textBox_XiangMuMingCheng;
        /// <summary>
        /// Read only by the new-drawing button, as the name passed to CreateNewDwgToFolder.
        /// </summary>
        private TextBox textBox_NewFileName;
        private TabControl tabControl_Files;
        private DataGridView dataGridView_DwgDesignFiles;
        private DataGridView dataGridView_DwgSplitFiles;
        private DataGridView dataGridView_PdfSplitFiles;
        private DataGridView dataGridView_DxfFiles;
        private Button button_AddDwg;
        private Button button_NewDwg;
        private Button button_RemoveDwg;
        private Button button_SplitDwg;
        private Button button_PlotPdf;
        private Button button_DownloadDxf;

        /// <summary> 任务文件窗体 </summary>
        public TaskFileForm()
        {
            // Must run first, because the grids and buttons used below are created here.
            InitializeComponent();

            // 设计图与DXF文件表格列相同，双击打开文件；DWG与PDF分割图表格列相同.
            DwgDesignFilesDataGridView.IntializeDataGridView(this.dataGridView_DwgDesignFiles);
            DwgDesignFilesDataGridView.IntializeDataGridView(this.dataGridView_DxfFiles);
            PDFSplitFilesDataGridView.IntializeDataGridView(this.dataGridView_DwgSplitFiles);
            PDFSplitFilesDataGridView.IntializeDataGridView(this.dataGridView_PdfSplitFiles);

            // The Load handler is attached here, so it runs on first show, after every button has
            // been wired.
            this.Load += new EventHandler(TaskFileForm_Load);
            this.button_AddDwg.Click += (sender, e) => OrderFormHelper.Operate("添加设计图出错！", () =>
            {
                this.DesignFileManager().AddToFolder();
                this.FilesLoad().ToDataGridViewDesignFiles(this.dataGridView_DwgDesignFiles);
            });
            this.button_NewDwg.Click += (sender, e) => OrderFormHelper.Operate("新建设计图出错！", () =>
            {
                this.DesignFileManager().CreateNewDwgToFolder(this.textBox_NewFileName.Text);
                this.FilesLoad().ToDataGridViewDesignFiles(this.dataGridView_DwgDesignFiles);
            });
            // Unlike add and new, this handler reloads no grid from disk; it hands both the design
            // grid and the DWG split grid to the manager.
            this.button_RemoveDwg.Click += (sender, e) => OrderFormHelper.Operate("移除设计图出错！", () =>
                this.DesignFileManager().RemoveDwgDesignInFolder(this.dataGridView_DwgDesignFiles, this.dataGridView_DwgSplitFiles));
            this.button_SplitDwg.Click += (sender, e) => OrderFormHelper.Operate("分割设计图出错！", () =>
            {
                // The file list comes from the design grid's current rows, not from the folder, so
                // only drawings listed in the grid are split.
                new DwgDocumentDesignSplit(this.textBox_DanJuBianHao.Text, this.textBox_XiangMuBianHao.Text, this.textBox_XiangMuZhangHao.Text, this.textBox_XiangMuMingCheng.Text,
                    LocalDataGridViewFilesList.GetFilesListFromDataGridViewOfDwgDesign(this.dataGridView_DwgDesignFiles)).StartSplit();
                this.FilesLoad().ToDataGridViewDwgSplitFiles(this.dataGridView_DwgSplitFiles);
            });
            this.button_PlotPdf.Click += (sender, e) => OrderFormHelper.Operate("打印PDF出错！", () =>
            {
                new PDFDesignPlot(this.textBox_DanJuBianHao.Text, this.textBox_XiangMuBianHao.Text, this.textBox_XiangMuZhangHao.Text, this.textBox_XiangMuMingCheng.Text,
                    LocalDataGridViewFilesList.GetFilesListFromDataGridViewOfDwgDesign(this.dataGridView_DwgDesignFiles)).ToPlot();
                this.FilesLoad().ToDataGridViewPdfPlotFiles(this.dataGridView_PdfSplitFiles);
                // Status is updated only after the plot and the PDF reload; if ToPlot throws, the
                // statements after it in this lambda don't run.
                UpdatePrintStatusHelper.UpdatePrintStatus(this.textBox_DanJuBianHao.Text);
            });
            this.button_DownloadDxf.Click += (sender, e) => OrderFormHelper.Operate("下载DXF文件出错！", () =>
            {
                // The folder object is built only to get the order's folder path, which is passed
                // with the order number to the download helper.
                LocalTaskListFolder folder = new LocalTaskListFolder(this.textBox_DanJuBianHao.Text, this.textBox_XiangMuBianHao.Text, this.textBox_XiangMuZhangHao.Text, this.textBox_XiangMuMingCheng.Text);
                DXFDownloadHelper.GetModifiedDesignDxfFile(this.textBox_DanJuBianHao.Text, folder.GetDanJuFolderPath());
                this.FilesLoad().LoadDxfFileToDataGridView(this.dataGridView_DxfFiles);
            });
        }

        /// <summary> 窗体加载：当前图纸所在任务文件夹的单据信息，服务器上是否有该单据，以及单据的文件 </summary>
        private void TaskFileForm_Load(object sender, EventArgs e)
        {
            OrderFormHelper.Operate("加载数据出错!", () =>
            {
                // Runs first because the database query and every loader below read the text these
                // boxes receive.
                OrderFormHelper.FillFromActiveDrawing(this.textBox_DanJuBianHao, this.textBox_XiangMuBianHao, this.textBox_XiangMuZhangHao, this.textBox_XiangMuMingCheng);

                bool known = LocalTaskListDatabase.GetTaskListFromDatabase(this.textBox_DanJuBianHao.Text, this.textBox_XiangMuBianHao.Text, this.textBox_XiangMuZhangHao.Text, this.textBox_XiangMuMingCheng.Text);
                this.Text = "任务文件 - " + (known ? "服务器上有该单据" : "服务器上没有该单据");

                // One loader serves all four grids, since the header boxes don't change within
                // this handler.
                LocalFilesLoad filesLoad = this.FilesLoad();
                filesLoad.ToDataGridViewDesignFiles(this.dataGridView_DwgDesignFiles);
                filesLoad.ToDataGridViewDwgSplitFiles(this.dataGridView_DwgSplitFiles);
                filesLoad.ToDataGridViewPdfPlotFiles(this.dataGridView_PdfSplitFiles);
                filesLoad.LoadDxfFileToDataGridView(this.dataGridView_DxfFiles);
            });
        }

        /// <summary> 单据的本地文件加载 </summary>
        private LocalFilesLoad FilesLoad()
        {
            // Builds a new instance on every call from the boxes' current text, so an edited
            // header takes effect on the next click.
            return new LocalFilesLoad(this.textBox_DanJuBianHao.Text, this.textBox_XiangMuBianHao.Text, this.textBox_XiangMuZhangHao.Text, this.textBox_XiangMuMingCheng.Text);
        }

        /// <summary> 单据的设计图管理 </summary>
        private DwgDesignFileManager DesignFileManager()
        {
            return new DwgDesignFileManager(this.textBox_DanJuBianHao.Text, this.textBox_XiangMuBianHao.Text, this.textBox_XiangMuZhangHao.Text, this.textBox_XiangMuMingCheng.Text);
        }

        #region << ======== 窗体设计 ======== >>

        /// <summary>
        /// Layout is suspended while the controls are built and resumed at the end. The buttons
        /// panel has a 100% spacer in column 0 and seven 130-pixel columns: add in 1, the new-name
        /// box in 2, then new, remove, split, plot and download in 3 to 7. The outer panel stacks a
        /// 50-pixel header, the tabs filling the rest, and a 60-pixel button row.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel_Header = new TableLayoutPanel();
            this.tableLayoutPanel_Buttons = new TableLayoutPanel();
            this.tabControl_Files = new TabControl();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel_Header.SuspendLayout();
            this.tableLayoutPanel_Buttons.SuspendLayout();
            this.tabControl_Files.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Header：单据编号，项目编号，项目账号，项目名称
            // 
            OrderFormHelper.AddOrderTextBoxes(this.tableLayoutPanel_Header, 0,
                out this.textBox_DanJuBianHao, out this.textBox_XiangMuBianHao, out this.textBox_XiangMuZhangHao, out this.textBox_XiangMuMingCheng);
            // 
            // tabControl_Files
            // 
            this.tabControl_Files.Dock = DockStyle.Fill;
            this.tabControl_Files.Name = "tabControl_Files";
            this.dataGridView_DwgDesignFiles = this.AddTabPageGrid("dataGridView_DwgDesignFiles", "设计图");
            this.dataGridView_DwgSplitFiles = this.AddTabPageGrid("dataGridView_DwgSplitFiles", "DWG分割图");
            this.dataGridView_PdfSplitFiles = this.AddTabPageGrid("dataGridView_PdfSplitFiles", "PDF分割图");
            this.dataGridView_DxfFiles = this.AddTabPageGrid("dataGridView_DxfFiles", "DXF文件");
            // 
            // tableLayoutPanel_Buttons：新建图纸名称，各步骤按钮
            // 
            this.tableLayoutPanel_Buttons.ColumnCount = 8;
            this.tableLayoutPanel_Buttons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            for (int i = 0; i < 7; i++)
            {
                this.tableLayoutPanel_Buttons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            }
            this.tableLayoutPanel_Buttons.Dock = DockStyle.Fill;
            this.tableLayoutPanel_Buttons.Name = "tableLayoutPanel_Buttons";
            this.tableLayoutPanel_Buttons.RowCount = 1;
            this.tableLayoutPanel_Buttons.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.button_AddDwg = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_AddDwg", "添加图纸", 1);
            this.textBox_NewFileName = new TextBox();
            this.textBox_NewFileName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textBox_NewFileName.Name = "textBox_NewFileName";
            this.tableLayoutPanel_Buttons.Controls.Add(this.textBox_NewFileName, 2, 0);
            this.button_NewDwg = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_NewDwg", "新建图纸", 3);
            this.button_RemoveDwg = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_RemoveDwg", "移除图纸", 4);
            this.button_SplitDwg = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_SplitDwg", "分割DWG", 5);
            this.button_PlotPdf = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_PlotPdf", "打印PDF", 6);
            this.button_DownloadDxf = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_DownloadDxf", "下载DXF", 7);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel_Header, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tabControl_Files, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel_Buttons, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
            // 
            // TaskFileForm
            // 
            this.ClientSize = new Size(1200, 700);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "TaskFileForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "任务文件";
            this.tableLayoutPanel_Header.ResumeLayout(false);
            this.tableLayoutPanel_Header.PerformLayout();
            this.tableLayoutPanel_Buttons.ResumeLayout(false);
            this.tableLayoutPanel_Buttons.PerformLayout();
            this.tabControl_Files.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary> 添加一页，页中是一个表格 </summary>
        private DataGridView AddTabPageGrid(string name, string pageText)
        {
            // Needs tabControl_Files to exist already; pages appear in call order, which makes the
            // tabs read design, DWG split, PDF split, DXF.
            DataGridView dataGridView = new DataGridView();
            dataGridView.Dock = DockStyle.Fill;
            dataGridView.Name = name;
            TabPage tabPage = new TabPage(pageText);
            tabPage.Controls.Add(dataGridView);
            this.tabControl_Files.TabPages.Add(tabPage);
            return dataGridView;
        }

        #endregion << ======== 窗体设计 ======== >>
    }
}

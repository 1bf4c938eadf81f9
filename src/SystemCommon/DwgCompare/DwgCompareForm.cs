/*
 * Dialog that compares the current order's drawings with those of a chosen historical order. On
 * Load, it fills four header text boxes from the active drawing and binds the history combo to a
 * DataTable keyed by DJ_NO. Six buttons, laid out left to right in step order, each run one stage
 * through OrderFormHelper.Operate with that stage's error text. The first four stages use the DWG
 * grid and the last two use the PDF grid, so the grids carry results from one stage to the next.
 * Every handler reads the header boxes and the combo when it is clicked, not when the form is
 * built.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MessageForm = CKB.DotNet.ZwCAD.CSharpLib.MessageForm;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareLocalFile;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareResult;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.HistoryVersion;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.CompareResultSmartMatchManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.DataGridViewManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.DWGCompareResult;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.PDFCompareResult;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.UserIdManager;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare
{
    /// <summary> 图纸比较窗体：单据的设计图与同一项目的历史单据的设计图比较 </summary>
    public class DwgCompareForm : Form
    {
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel_Header;
        private TableLayoutPanel tableLayoutPanel_Grids;
        private TableLayoutPanel tableLayoutPanel_Buttons;
        /// <summary>
        /// The four order fields are filled on Load, and each button handler reads their Text again
        /// when it is clicked.
        /// </summary>
        private TextBox textBox_DanJuBianHao;
        private TextBox textBox_XiangMuBianHao;
        private TextBox textBox_XiangMuZhangHao;
        private TextBox textBox_XiangMuMingCheng;
        /// <summary>
        /// Bound on Load only when history exists; its SelectedValue is the history order number
        /// that the download and upload stages use.
        /// </summary>
        private ComboBox comboBox_HistoryVersion;
        private DataGridView dataGridView_DwgCompare;
        private DataGridView dataGridView_PdfCompare;
        private Button button_DownLoad;
        private Button button_MatchDwg;
        private Button button_CompareDwg;
        private Button button_PlotPdf;
        private Button button_MatchPdf;
        private Button button_Upload;

        /// <summary> 图纸比较窗体 </summary>
        public DwgCompareForm()
        {
            // Must run first, because the grids and buttons used below are created here.
            InitializeComponent();

            // Column setup for both grids must happen before any stage adds rows to them.
            DWGCompareDataGridView.InitializeDataGridView(this.dataGridView_DwgCompare);
            CompareDataGridView.PDFCompareDataGridView.InitializeDataGridView(this.dataGridView_PdfCompare);

            // Data is loaded in Load, not in the constructor, so it runs when ShowModalDialog
            // shows the form.
            this.Load += new EventHandler(DwgCompareForm_Load);
            // The download writes into the DWG grid, which the match and compare stages then read.
            this.button_DownLoad.Click += (sender, e) => OrderFormHelper.Operate("下载历史版本出错！", () =>
                new HistoryVersionFileDownLoad(this.textBox_DanJuBianHao.Text, this.textBox_XiangMuBianHao.Text, this.textBox_XiangMuZhangHao.Text, this.textBox_XiangMuMingCheng.Text,
                    this.HistoryDanJuBianHao()).StartDownLoadBackGroundWithProgressForm(this.dataGridView_DwgCompare));
            this.button_MatchDwg.Click += (sender, e) => OrderFormHelper.Operate("匹配图纸出错！", () =>
                new SmartMatchWithDwgCompare(this.textBox_DanJuBianHao.Text, this.textBox_XiangMuBianHao.Text, this.textBox_XiangMuZhangHao.Text, this.textBox_XiangMuMingCheng.Text)
                    .StartMatch(this.dataGridView_DwgCompare));
            this.button_CompareDwg.Click += (sender, e) => OrderFormHelper.Operate("图纸比较出错！", () =>
                new DWGCompareResultObject(this.textBox_DanJuBianHao.Text, this.textBox_XiangMuBianHao.Text, this.textBox_XiangMuZhangHao.Text, this.textBox_XiangMuMingCheng.Text,
                    this.dataGridView_DwgCompare).ToExecute());
            // PDF plotting reads the DWG grid, not the PDF grid, so it relies on rows left there
            // by the compare stage.
            this.button_PlotPdf.Click += (sender, e) => OrderFormHelper.Operate("转换PDF出错！", () =>
                new PDFCompareResultObject(this.textBox_DanJuBianHao.Text, this.textBox_XiangMuBianHao.Text, this.textBox_XiangMuZhangHao.Text, this.textBox_XiangMuMingCheng.Text,
                    this.dataGridView_DwgCompare).ToExecute());
            // Fills the PDF grid, which is the only grid the upload stage reads.
            this.button_MatchPdf.Click += (sender, e) => OrderFormHelper.Operate("匹配PDF出错！", () =>
                new SmartMatchLocalFileLoad(this.textBox_DanJuBianHao.Text, this.textBox_XiangMuBianHao.Text, this.textBox_XiangMuZhangHao.Text, this.textBox_XiangMuMingCheng.Text)
                    .ToDataGridViewPDFCompareFiles(this.dataGridView_PdfCompare));
            // 版本即单据：当前版本是当前单据，历史版本是选中的历史单据.
            this.button_Upload.Click += (sender, e) => OrderFormHelper.Operate("上传比较结果出错！", () =>
                new CompareResultPDFUpload(GetUserId.ByLocalLoginFile(), this.textBox_DanJuBianHao.Text, this.textBox_DanJuBianHao.Text, this.HistoryDanJuBianHao(),
                    this.dataGridView_PdfCompare).StartUploadCompareBackGroundWithProgressForm());
        }

        /// <summary> 窗体加载：当前图纸所在任务文件夹的单据信息，以及该单据的历史版本 </summary>
        private void DwgCompareForm_Load(object sender, EventArgs e)
        {
            // Any exception during loading is reported with the load error text instead of
            // stopping the dialog.
            OrderFormHelper.Operate("加载数据出错!", () =>
            {
                // Must come first, because the history lookup below uses the order number this
                // fills in.
                OrderFormHelper.FillFromActiveDrawing(this.textBox_DanJuBianHao, this.textBox_XiangMuBianHao, this.textBox_XiangMuZhangHao, this.textBox_XiangMuMingCheng);

                DataTable historyVersion = HistoryVersionData.GetDataTableOfHistoryVersion(this.textBox_DanJuBianHao.Text);
                // With no history, the user is told and the combo stays unbound, so later stages
                // get an empty history number.
                if (historyVersion == null || historyVersion.Rows.Count == 0)
                {
                    MessageForm.InformationForm.Show("该单据没有历史版本！");
                    return;
                }
                // Both members are set before DataSource, so binding uses the DJ_NO column from
                // the start.
                this.comboBox_HistoryVersion.DisplayMember = "DJ_NO";
                this.comboBox_HistoryVersion.ValueMember = "DJ_NO";
                this.comboBox_HistoryVersion.DataSource = historyVersion;
            });
        }

        /// <summary> 选中的历史版本的单据编号 </summary>
        private string HistoryDanJuBianHao()
        {
            // Convert.ToString turns a null SelectedValue, as on an unbound combo, into an empty
            // string instead of throwing.
            return Convert.ToString(this.comboBox_HistoryVersion.SelectedValue);
        }

        #region << ======== 窗体设计 ======== >>

        /// <summary>
        /// Builds three stacked rows: a 50 px header, the two grids side by side at half width
        /// each, and a 60 px button bar. In the button bar, column 0 is a 100% spacer and columns
        /// 1–6 are 130 px each, so the six buttons sit at the right in step order.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel_Header = new TableLayoutPanel();
            this.tableLayoutPanel_Grids = new TableLayoutPanel();
            this.tableLayoutPanel_Buttons = new TableLayoutPanel();
            this.dataGridView_DwgCompare = new DataGridView();
            this.dataGridView_PdfCompare = new DataGridView();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel_Header.SuspendLayout();
            this.tableLayoutPanel_Grids.SuspendLayout();
            this.tableLayoutPanel_Buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Header：单据编号，项目编号，项目账号，项目名称，历史版本
            // 
            OrderFormHelper.AddOrderTextBoxes(this.tableLayoutPanel_Header, 1,
                out this.textBox_DanJuBianHao, out this.textBox_XiangMuBianHao, out this.textBox_XiangMuZhangHao, out this.textBox_XiangMuMingCheng);
            this.comboBox_HistoryVersion = TableLayoutPanelControls.AddLabeledControl(this.tableLayoutPanel_Header, new ComboBox(), "comboBox_HistoryVersion", "历史版本", 4, 0);
            this.comboBox_HistoryVersion.DropDownStyle = ComboBoxStyle.DropDownList;
            // 
            // tableLayoutPanel_Grids：DWG比较表格，PDF比较表格
            // 
            this.tableLayoutPanel_Grids.ColumnCount = 2;
            this.tableLayoutPanel_Grids.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel_Grids.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel_Grids.Dock = DockStyle.Fill;
            this.tableLayoutPanel_Grids.Name = "tableLayoutPanel_Grids";
            this.tableLayoutPanel_Grids.RowCount = 1;
            this.tableLayoutPanel_Grids.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.dataGridView_DwgCompare.Dock = DockStyle.Fill;
            this.dataGridView_DwgCompare.Name = "dataGridView_DwgCompare";
            this.dataGridView_PdfCompare.Dock = DockStyle.Fill;
            this.dataGridView_PdfCompare.Name = "dataGridView_PdfCompare";
            this.tableLayoutPanel_Grids.Controls.Add(this.dataGridView_DwgCompare, 0, 0);
            this.tableLayoutPanel_Grids.Controls.Add(this.dataGridView_PdfCompare, 1, 0);
            // 
            // tableLayoutPanel_Buttons：按步骤顺序的按钮
            // 
            this.tableLayoutPanel_Buttons.ColumnCount = 7;
            this.tableLayoutPanel_Buttons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            for (int i = 0; i < 6; i++)
            {
                this.tableLayoutPanel_Buttons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            }
            this.tableLayoutPanel_Buttons.Dock = DockStyle.Fill;
            this.tableLayoutPanel_Buttons.Name = "tableLayoutPanel_Buttons";
            this.tableLayoutPanel_Buttons.RowCount = 1;
            this.tableLayoutPanel_Buttons.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.button_DownLoad = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_DownLoad", "下载历史版本", 1);
            this.button_MatchDwg = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_MatchDwg", "匹配图纸", 2);
            this.button_CompareDwg = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_CompareDwg", "图纸比较", 3);
            this.button_PlotPdf = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_PlotPdf", "转换PDF", 4);
            this.button_MatchPdf = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_MatchPdf", "匹配PDF", 5);
            this.button_Upload = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_Upload", "上传比较结果", 6);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel_Header, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel_Grids, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel_Buttons, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
            // 
            // DwgCompareForm
            // 
            this.ClientSize = new Size(1200, 700);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DwgCompareForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "图纸比较";
            this.tableLayoutPanel_Header.ResumeLayout(false);
            this.tableLayoutPanel_Header.PerformLayout();
            this.tableLayoutPanel_Grids.ResumeLayout(false);
            this.tableLayoutPanel_Buttons.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion << ======== 窗体设计 ======== >>
    }
}

/*
 * A Windows Forms dialog that edits the list of materials bound to an entity, kept in a grid and
 * exchanged with the caller as a ZwCAD DataTable through BandingMaterialDataTableCad. The caller
 * sets that table before showing the form, and the Load handler copies it into the grid through
 * EntityMaterialBandingHelper. Appending opens MaterialSearchingForm as a ZwCAD modal dialog and
 * adds its rows only when none of them matches an existing grid row by category and id. The delete
 * buttons only change the grid. OK converts every grid row back into a new DataTable, stores it in
 * the property and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MessageForm = CKB.DotNet.ZwCAD.CSharpLib.MessageForm;
using ZwSoft.ZwCAD.DatabaseServices;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.MaterialSearching;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EntityMaterialBanding
{
    /// <summary> 绑定物料窗体 </summary>
    public class EntityMaterialBandingForm : Form
    {
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Button button_Ok;
        private Button button_AppendMaterial;
        private Button button_DeleteSelect;
        private Button button_DeleteAll;
        private DataGridView dataGridView_BandingMaterial;

        /// <summary>
        /// Read by the Load handler to fill the grid and replaced only in the OK handler, so it
        /// holds the edited list only after the form closed with OK; otherwise it still holds
        /// whatever the caller set.
        /// </summary>
        public ZwSoft.ZwCAD.DatabaseServices.DataTable BandingMaterialDataTableCad
        {
            get { return mBandingMaterialDataTableCad; }
            set { mBandingMaterialDataTableCad = value; }
        }
        private ZwSoft.ZwCAD.DatabaseServices.DataTable mBandingMaterialDataTableCad = null;

        private IContainer components = null;

        /// <summary> 绑定物料窗体 </summary>
        public EntityMaterialBandingForm()
        {
            // Must run first because it creates the grid and buttons that the setup call and the
            // event wiring below use; the Load handler is wired inside it.
            InitializeComponent();

            // 初始化DataGridView.
            EntityMaterialBandingDataGridView.IntializeDataGridView(this.dataGridView_BandingMaterial);


            // 删除所有，删除选中，追加物料，确定事件.
            this.button_DeleteAll.Click += new EventHandler(button_DeleteAll_Click);
            this.button_DeleteSelect.Click += new EventHandler(button_DeleteSelect_Click);
            this.button_AppendMaterial.Click += new EventHandler(button_AppendMaterial_Click);
            this.button_Ok.Click += new EventHandler(button_Ok_Click);
        }

        #region << ======== 窗体事件 ======== >>

        /// <summary> 窗体加载数据 </summary>
        private void EntityMaterialBandingForm_Load(object sender, EventArgs e)
        {
            // On failure the warning is shown and the form stays open with whatever rows were
            // bound before the error.
            try
            {
                // 绑定之前的物料数据.
                EntityMaterialBandingHelper.BandingDataTableToDataGridView(this.mBandingMaterialDataTableCad, this.dataGridView_BandingMaterial);
            }
            catch (Exception ex)
            {
                MessageForm.WarningForm.Show("加载数据出错!" + "\n" + ex.ToString());
            }
        }

        /// <summary> 追加物料 </summary>
        private void button_AppendMaterial_Click(object sender, EventArgs e)
        {
            try
            {
                // Disposed when the block is left, after AddingMaterialDataTableCad has been read
                // for the check and the append, on the early return and on an error too.
                using (MaterialSearchingForm materialSearchingForm = new MaterialSearchingForm())
                {
                    // Rows are appended only when the search dialog returns OK; any other result
                    // leaves the grid unchanged.
                    DialogResult dr = ZwSoft.ZwCAD.ApplicationServices.Application.ShowModalDialog(IntPtr.Zero, materialSearchingForm, false);
                    if (dr == DialogResult.OK)
                    {
                        // All or nothing: if even one selected row repeats a grid row, the whole
                        // batch is rejected. Rows within the batch are compared only against the
                        // grid, not against each other.
                        if (this.HasRepetedMaterial(materialSearchingForm.AddingMaterialDataTableCad,
                            this.dataGridView_BandingMaterial))
                        {
                            // 如果重复，进行提示，重新添加.
                            MessageForm.InformationForm.Show("不能添加重复的物料，请重新添加！");
                            return;
                        }
                        // 追加物料.
                        this.AppendMaterialToDataGridView(materialSearchingForm.AddingMaterialDataTableCad,
                                                          this.dataGridView_BandingMaterial);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageForm.WarningForm.Show("追加物料数据出错！" + "\n" + ex.ToString());
            }
        }

        #region << ========== 追加物料，判断选择物料 ========== >>

        /// <summary> 将选择的物料追加到表格中 </summary>
        private void AppendMaterialToDataGridView(ZwSoft.ZwCAD.DatabaseServices.DataTable dtCadAdding, DataGridView dgv)
        {
            // A null table adds nothing.
            if (dtCadAdding == null) { return; }

            // Column positions are looked up once by name, so the search result table must carry
            // all nine of these columns.
            int columnIndex_MCategory = dtCadAdding.GetColumnIndexAtName("my_m_category");
            int columnIndex_Mid = dtCadAdding.GetColumnIndexAtName("my_m_id");
            int columnIndex_MCode = dtCadAdding.GetColumnIndexAtName("my_m_code");
            int columnIndex_MName = dtCadAdding.GetColumnIndexAtName("my_m_name");
            int columnIndex_MDesc = dtCadAdding.GetColumnIndexAtName("my_m_desc");
            int columnIndex_MExtendCode = dtCadAdding.GetColumnIndexAtName("my_m_extend_code");
            int columnIndex_MExtendDesc = dtCadAdding.GetColumnIndexAtName("my_m_extend_desc");
            int columnIndex_MUnitName = dtCadAdding.GetColumnIndexAtName("my_m_unit_name");
            int columnIndex_MRemark = dtCadAdding.GetColumnIndexAtName("my_m_remark");

            for (int i = 0; i < dtCadAdding.NumRows; i++)
            {
                DataGridViewRow newRow = new DataGridViewRow();
                // Add returns the new row's index, and the cells are written through the row
                // fetched back by that index; they are addressed by column name, so the grid must
                // have columns with these exact names.
                int rowIndex = dgv.Rows.Add(newRow);
                DataGridViewCellCollection cells = dgv.Rows[rowIndex].Cells;

                // Every value is stored as a string, which is what the string comparison in
                // MaterialRepetedInDataGridView expects when later batches are checked.
                cells["my_m_category"].Value = dtCadAdding.GetCellAt(i, columnIndex_MCategory).Value.ToString();
                cells["my_m_id"].Value = dtCadAdding.GetCellAt(i, columnIndex_Mid).Value.ToString();
                cells["my_m_code"].Value = dtCadAdding.GetCellAt(i, columnIndex_MCode).Value.ToString();
                cells["my_m_name"].Value = dtCadAdding.GetCellAt(i, columnIndex_MName).Value.ToString();
                cells["my_m_desc"].Value = dtCadAdding.GetCellAt(i, columnIndex_MDesc).Value.ToString();
                cells["my_m_extend_code"].Value = dtCadAdding.GetCellAt(i, columnIndex_MExtendCode).Value.ToString();
                cells["my_m_extend_desc"].Value = dtCadAdding.GetCellAt(i, columnIndex_MExtendDesc).Value.ToString();
                cells["my_m_unit_name"].Value = dtCadAdding.GetCellAt(i, columnIndex_MUnitName).Value.ToString();
                cells["my_m_remark"].Value = dtCadAdding.GetCellAt(i, columnIndex_MRemark).Value.ToString();
            }
        }

        /// <summary> 判断选择物料中的物料，是否已经在右边的表格中出现了 </summary>
        private bool HasRepetedMaterial(ZwSoft.ZwCAD.DatabaseServices.DataTable dtCadAdding, DataGridView dgv)
        {
            bool hasRepeted = false; // 默认没有重复.

            if (dtCadAdding == null) { return hasRepeted; }

            int columnIndex_MCategory = dtCadAdding.GetColumnIndexAtName("my_m_category");
            int columnIndex_Mid = dtCadAdding.GetColumnIndexAtName("my_m_id");

            // Stops at the first repeat. Example: batch rows (A,1) and (B,2) against a grid
            // holding (B,2): the first row finds no match, the second does, and the result is
            // true.
            for (int i = 0; i < dtCadAdding.NumRows; i++)
            {
                string mCategory = dtCadAdding.GetCellAt(i, columnIndex_MCategory).Value.ToString();
                string mId = dtCadAdding.GetCellAt(i, columnIndex_Mid).Value.ToString();

                if (MaterialRepetedInDataGridView(mCategory, mId, dgv) == true)
                {
                    hasRepeted = true;
                    break;
                }
            }

            return hasRepeted;
        }

        /// <summary> 某一个物料（根据物料类型，物料ID判断）是否重复在Datagridview出现了 </summary>
        private bool MaterialRepetedInDataGridView(string mCategory, string mid, DataGridView dgv)
        {
            bool hasRepeted = false; // 默认没有重复.

            // A grid row counts as a repeat only when both id and category match exactly as
            // strings; a row with the same id but another category is not a repeat.
            foreach (DataGridViewRow dr in dgv.Rows)
            {
                if (dr.Cells["my_m_id"].Value.ToString() == mid
                    && dr.Cells["my_m_category"].Value.ToString() == mCategory)
                {
                    hasRepeted = true;
                    break;
                }
            }

            return hasRepeted;
        }

        #endregion << ========== 追加物料，判断选择物料 ========== >>

        /// <summary> 删除选中 </summary>
        private void button_DeleteSelect_Click(object sender, EventArgs e)
        {
            try
            {
                // Removes only the selected rows; any error is reported and the rows already
                // removed stay removed.
                foreach (DataGridViewRow dr in this.dataGridView_BandingMaterial.SelectedRows)
                {
                    this.dataGridView_BandingMaterial.Rows.Remove(dr);
                }
            }
            catch (Exception ex)
            {
                MessageForm.WarningForm.Show("移除选择的数据行出错！" + "\n" + ex.ToString());
            }
        }

        /// <summary> 删除所有 </summary>
        private void button_DeleteAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Empties the grid without a prompt; the bound table is rebuilt from the empty
                // grid only if OK is then pressed.
                this.dataGridView_BandingMaterial.Rows.Clear();
            }
            catch (Exception ex)
            {
                MessageForm.WarningForm.Show("移除所有的数据行出错！" + "\n" + ex.ToString());
            }
        }

        /// <summary> 确定绑定 </summary>
        private void button_Ok_Click(object sender, EventArgs e)
        {
            try
            {
                // 读取绑定物料数据, 转换为数据集.
                mBandingMaterialDataTableCad = EntityMaterialBandingHelper.DataGridViewAllRowsToBandingDataTable(this.dataGridView_BandingMaterial);

                // Setting DialogResult on a modal form already closes it; the caller should read
                // BandingMaterialDataTableCad only when it sees OK.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageForm.WarningForm.Show("绑定物料数据出错！" + "\n" + ex.ToString());
            }
        }

        #endregion << ======== 窗体事件 ======== >>

        #region << ======== 窗体设计 ======== >>

        /// <summary>
        /// Releases the components container, when present, before the base form disposes its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The outer panel gives the grid a row at 100 percent and the buttons an auto-sized row.
        /// In the button panel, column 0 takes the free width and pushes the buttons to the right,
        /// and the buttons sit in columns 1, 3, 5 and 7, separated by 20-pixel spacer columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.dataGridView_BandingMaterial = new DataGridView();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.button_Ok = new Button();
            this.button_AppendMaterial = new Button();
            this.button_DeleteSelect = new Button();
            this.button_DeleteAll = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView_BandingMaterial)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.dataGridView_BandingMaterial, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(2505, 1296);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // dataGridView_BandingMaterial
            // 
            this.dataGridView_BandingMaterial.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.dataGridView_BandingMaterial.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_BandingMaterial.Location = new Point(4, 4);
            this.dataGridView_BandingMaterial.Margin = new Padding(4);
            this.dataGridView_BandingMaterial.Name = "dataGridView_BandingMaterial";
            this.dataGridView_BandingMaterial.RowTemplate.Height = 37;
            this.dataGridView_BandingMaterial.Size = new Size(2497, 1212);
            this.dataGridView_BandingMaterial.TabIndex = 19;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 8;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.button_Ok, 7, 0);
            this.tableLayoutPanel2.Controls.Add(this.button_AppendMaterial, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.button_DeleteSelect, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.button_DeleteAll, 5, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(3, 1223);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.tableLayoutPanel2.Size = new Size(2499, 70);
            this.tableLayoutPanel2.TabIndex = 27;
            // 
            // button_Ok
            // 
            this.button_Ok.Dock = DockStyle.Fill;
            this.button_Ok.Location = new Point(2343, 4);
            this.button_Ok.Margin = new Padding(4);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new Size(152, 62);
            this.button_Ok.TabIndex = 22;
            this.button_Ok.Text = "确定";
            this.button_Ok.UseVisualStyleBackColor = true;
            // 
            // button_AppendMaterial
            // 
            this.button_AppendMaterial.Dock = DockStyle.Fill;
            this.button_AppendMaterial.Location = new Point(1803, 4);
            this.button_AppendMaterial.Margin = new Padding(4);
            this.button_AppendMaterial.Name = "button_AppendMaterial";
            this.button_AppendMaterial.Size = new Size(152, 62);
            this.button_AppendMaterial.TabIndex = 23;
            this.button_AppendMaterial.Text = "追加物料";
            this.button_AppendMaterial.UseVisualStyleBackColor = true;
            // 
            // button_DeleteSelect
            // 
            this.button_DeleteSelect.Dock = DockStyle.Fill;
            this.button_DeleteSelect.Location = new Point(1983, 4);
            this.button_DeleteSelect.Margin = new Padding(4);
            this.button_DeleteSelect.Name = "button_DeleteSelect";
            this.button_DeleteSelect.Size = new Size(152, 62);
            this.button_DeleteSelect.TabIndex = 24;
            this.button_DeleteSelect.Text = "删除选中";
            this.button_DeleteSelect.UseVisualStyleBackColor = true;
            // 
            // button_DeleteAll
            // 
            this.button_DeleteAll.Dock = DockStyle.Fill;
            this.button_DeleteAll.Location = new Point(2163, 4);
            this.button_DeleteAll.Margin = new Padding(4);
            this.button_DeleteAll.Name = "button_DeleteAll";
            this.button_DeleteAll.Size = new Size(152, 62);
            this.button_DeleteAll.TabIndex = 25;
            this.button_DeleteAll.Text = "删除所有";
            this.button_DeleteAll.UseVisualStyleBackColor = true;
            // 
            // EntityMaterialBandingForm
            // 
            this.AutoScaleDimensions = new SizeF(12F, 24F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(2505, 1296);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new Padding(4);
            this.Name = "EntityMaterialBandingForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "绑定物料";
            this.Load += new EventHandler(this.EntityMaterialBandingForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView_BandingMaterial)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion << ======== 窗体设计 ======== >>
    }
}

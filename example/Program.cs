/*
 * Builds a three-row table, turns it into 条目 objects with DataSetToList and binds them to a list
 * view in a borderless window owned by the main form. The main form holds a grid whose first three
 * columns get number, time and size sort rules, and which adds one row per dropped file. The list
 * window opens only from the main form's Shown event, and binding runs from the list window's own
 * Shown event, so each form is on screen before the next step runs. zct主窗体 is assigned before
 * Application.Run starts the loop.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using mokuai_out;

namespace example
{
    /// <summary>
    /// mokuai_out 的示例：DataSet 转为对象后绑定到列表框（窗体适应内容），数据表格按数值、时间、文件大小排序，拖入文件后加为新行
    /// </summary>
    public class 条目
    {
        /// <summary>
        /// Property names differ from the table columns Name, IsFolder and Lei only in case, which
        /// DataSetToList ignores when matching.
        /// </summary>
        public string name { get; set; }
        public int isfolder { get; set; }
        public string lei { get; set; }
        public override string ToString() { return name; }
    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            var 表 = new DataTable();
            表.Columns.Add("Name"); 表.Columns.Add("IsFolder", typeof(int)); 表.Columns.Add("Lei");
            // By the rules the tests check, flags 1 and 9 mark folders and 0 does not. Only the
            // third row has a long Lei, which becomes its tooltip; a short Lei gives none.
            表.Rows.Add("文档", 1, ""); 表.Rows.Add("图片", 9, ""); 表.Rows.Add("说明.txt", 0, "文本文档，鼠标停在这一行时显示这段超过三十二个字的提示文字");
            var 数据集 = new DataSet();
            数据集.Tables.Add(表);

            var 主窗体 = new Form { Text = "mokuai_out 示例：把文件拖到表格里", StartPosition = FormStartPosition.Manual, Location = new Point(20, 20), Size = new Size(520, 300) };
            var 表格 = new DataGridView { Dock = DockStyle.Fill, AllowDrop = true };
            表格.Columns.Add("序号", "序号"); 表格.Columns.Add("时间", "时间"); 表格.Columns.Add("大小", "大小"); 表格.Columns.Add("名称", "名称");
            // The third row's empty cells sort before every filled cell in each ruled column.
            表格.Rows.Add("10", "2024-03-01", "1.5 MB", "b"); 表格.Rows.Add("9", "2023-12-31", "200 KB", "a"); 表格.Rows.Add("", "", "3 GB", "");
            // Column 0 compares as numbers, column 1 as times and column 2 as sizes; column 3
            // falls back to trimmed text.
            表格.px排序_数值_指定列(new[] { 0 }, new[] { 1 }, new[] { 2 });
            // The callback gets the dropped paths as a string array, and each one becomes a row
            // with only 名称 filled.
            表格.sjtrwj1拖入文件_事件(路径 => { foreach (var 一个 in (string[])路径) { 表格.Rows.Add("", "", "", 一个); } });
            主窗体.Controls.Add(表格);
            mokuai_out.mokuai_out.zct主窗体 = 主窗体;

            var 列表窗体 = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Location = new Point(560, 20), Owner = 主窗体 };
            var 列表 = new ListView { View = View.Details, ShowItemToolTips = true };
            列表.Columns.Add("名称"); 列表.Columns.Add("", 20);
            列表窗体.Controls.Add(列表);
            // Binding waits for Shown, so the window already exists when the call sizes it to the
            // list's content.
            列表窗体.Shown += (s, e) => 列表.bdsj1绑定数据_调整宽高_禁止高度超屏_禁止产生水平滚动条(
                new System.Collections.Generic.List<条目>(mokuai_out.mokuai_out.DataSetToList<条目>(数据集, 0)));
            主窗体.Shown += (s, e) => 列表窗体.Show();

            Application.Run(主窗体);
        }
    }
}

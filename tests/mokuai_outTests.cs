/*
 * Tests for the mokuai_out helpers against a live form, list view and grid, run one at a time.
 * Each test builds a new form holding both controls and registers it as zct主窗体, and the sizing
 * checks read that form's height and width after binding. Sorting and dropping are driven through
 * 测试表格, which raises the grid's events directly. DataSet conversion is checked for
 * case-insensitive matching, DBNull values and bad input.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using mokuai_out;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    public class 行
    {
        public string name { get; set; }
        public int isfolder { get; set; }
        /// <summary>
        /// Defaults to empty, so rows without long text get an empty tooltip.
        /// </summary>
        public string lei { get; set; } = "";
        public override string ToString() { return name; }
    }

    /// <summary>Raises the grid's events the way .NET's DataGridView does.</summary>
    public class 测试表格 : DataGridView
    {
        /// <summary>
        /// Column 3 never gets a rule in these tests, so it checks the text fallback.
        /// </summary>
        public 测试表格() { for (int i = 0; i < 4; i++) { Columns.Add("c" + i, "c" + i); } }

        /// <summary>
        /// Raises SortCompare for rows 0 and 1 of the given column and requires a handler to have
        /// set Handled. The sign is returned so tests can compare against -1, 0 or 1 whatever size
        /// the result has.
        /// </summary>
        public int 比较(int 列, object 值1, object 值2)
        {
            var e = new DataGridViewSortCompareEventArgs(Columns[列], 值1, 值2, 0, 1);
            OnSortCompare(e);
            Assert.True(e.Handled);
            return Math.Sign(e.SortResult);
        }

        /// <summary>
        /// Follows the grid's order: DragDrop is raised only if DragEnter chose an effect, and that
        /// effect is returned.
        /// </summary>
        public DragDropEffects 拖入(string 格式, object 数据)
        {
            var e = new DragEventArgs(new DataObject(格式, 数据), 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy);
            OnDragEnter(e);
            if (e.Effect != DragDropEffects.None) { OnDragDrop(e); }
            return e.Effect;
        }
    }

    public class mokuai_outTests : IDisposable
    {
        readonly Form 窗体 = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 100) };
        readonly ListView 列表 = new ListView { View = View.Details };
        readonly 测试表格 表格 = new 测试表格();

        public mokuai_outTests()
        {
            列表.Columns.Add("名称");
            列表.Columns.Add("", 20);
            窗体.Controls.Add(列表);
            窗体.Controls.Add(表格);
            窗体.Show();
            mokuai_out.mokuai_out.zct主窗体 = 窗体;
        }

        public void Dispose() { 窗体.Dispose(); }

        /// <summary>
        /// Makes one row per flag, named by position; for example 行列(1, 9) gives 行0 with flag 1 and
        /// 行1 with flag 9.
        /// </summary>
        static List<行> 行列(params int[] 标志) { return 标志.Select((f, i) => new 行 { name = "行" + i, isfolder = f }).ToList(); }

        [Fact]
        public void File_drop_hands_paths_to_callback_and_other_data_is_refused()
        {
            string[] 收到 = null;
            // The callback casts what it gets to a string array, so a drop must hand over the
            // paths array itself.
            表格.sjtrwj1拖入文件_事件(o => 收到 = (string[])o);

            Assert.Equal(DragDropEffects.Link, 表格.拖入(DataFormats.FileDrop, new[] { "/tmp/a.txt", "/tmp/b c.txt" }));
            Assert.Equal(new[] { "/tmp/a.txt", "/tmp/b c.txt" }, 收到);

            收到 = null;
            // Plain text is refused with None, so no DragDrop is raised and the callback is not
            // called.
            Assert.Equal(DragDropEffects.None, 表格.拖入(DataFormats.Text, "/tmp/a.txt"));
            Assert.Null(收到);
        }

        [Fact]
        public void Bdsj1_binds_rows_with_folder_flags_1_9_10_and_fits_window_to_content()
        {
            // Flags 1, 9 and 10 are folders here, getting image 0 and a second subitem "▸". Flags
            // 2 and 0 get image 1 and no second subitem.
            var 数列 = 行列(1, 9, 10, 2, 0, 0);
            数列[4].lei = new string('长', 40);
            数列[5].lei = "短";

            列表.bdsj1绑定数据_调整宽高_禁止高度超屏_禁止产生水平滚动条(数列);

            Assert.Equal(6, 列表.Items.Count);
            for (int i = 0; i < 6; i++)
            {
                var 项 = 列表.Items[i];
                Assert.Equal("行" + i, 项.Text);
                Assert.Same(数列[i], 项.Tag);
                Assert.Equal(i < 3 ? 0 : 1, 项.ImageIndex);
                Assert.Equal(i < 3 ? "▸" : null, 项.SubItems.Count > 1 ? 项.SubItems[1].Text : null);
            }
            Assert.Equal(数列[4].lei, 列表.Items[4].ToolTipText);
            Assert.Equal("", 列表.Items[5].ToolTipText);

            // The height is six item heights plus the list's top plus 27. For example, 17-pixel
            // items and a list at top 0 give 102 + 27 = 129.
            Assert.Equal(列表.GetItemRect(5).Height * 6 + 列表.Top + 22 + 5, 窗体.Height);
            // For example, a work area 1920 wide allows a width of at most 533.
            Assert.InRange(窗体.Width, 100, (int)(Screen.PrimaryScreen.WorkingArea.Width / 3.6));

            // From a worker thread, without fitting the window, the list is shown on its own thread.
            // Pending events are handled first: Mono's DoEvents on a worker thread would handle them there.
            列表.Visible = false;
            Application.DoEvents();
            // With this on, touching the list directly from the worker thread throws, and the
            // catch stores the exception.
            Control.CheckForIllegalCrossThreadCalls = true;
            Exception 异常 = null;
            var 线程 = new System.Threading.Thread(() => { try { 列表.bdsj1绑定数据_调整宽高_禁止高度超屏_禁止产生水平滚动条(数列, new Point(), 100, true, "isfolder", false); } catch (Exception ex) { 异常 = ex; } });
            线程.Start();
            // Pumps this thread's messages instead of joining, so any work the worker hands back
            // to this thread can still run.
            while (线程.IsAlive) { Application.DoEvents(); }
            Assert.Null(异常);
            Assert.True(列表.Visible);
        }

        [Fact]
        public void Window_taller_than_work_area_is_clamped_with_room_for_scrollbar()
        {
            var 工作区 = Screen.PrimaryScreen.WorkingArea;
            // One row per ten pixels of work area height, so rows at least ten pixels tall make
            // the content taller than the work area.
            var 数列 = 行列(new int[工作区.Height / 10]);

            列表.bdsj1绑定数据_调整宽高_禁止高度超屏_禁止产生水平滚动条(数列, new Point(), 300);
            Assert.Equal(工作区.Height, 窗体.Height);
            Assert.Equal(0, 窗体.Top);
            // Clamped to the work area, the width is the requested 300 plus 19.
            Assert.Equal(300 + 19, 窗体.Width);

            列表.bdsj1绑定数据_调整宽高_禁止高度超屏_禁止产生水平滚动条(数列, new Point(5, 100), 300);
            // Starting 100 pixels down, the height shrinks by those 100 pixels.
            Assert.Equal(工作区.Height - 100, 窗体.Height);
            Assert.Equal(300 + 19, 窗体.Width);

            列表.bdsj1绑定数据_调整宽高_禁止高度超屏_禁止产生水平滚动条(行列(0), new Point(), 300);
            // A single row fits, so no extra width is added.
            Assert.Equal(300, 窗体.Width);
        }

        [Fact]
        public void Bdsj2_takes_any_positive_flag_as_folder()
        {
            // bdsj2 treats only positive flags as folders, so 2 counts here while bdsj1 did not
            // count it; 0 and -1 do not.
            var 数列 = 行列(2, 0, -1);

            列表.bdsj2绑定数据_窗体顶边不固定_适应工作区(数列);

            Assert.Equal(new[] { 0, 1, 1 }, 列表.Items.Cast<ListViewItem>().Select(x => x.ImageIndex));
            Assert.Equal("▸", 列表.Items[0].SubItems[1].Text);
            Assert.Same(数列[2], 列表.Items[2].Tag);
            Assert.Equal(列表.GetItemRect(2).Height * 3 + 列表.Top + 22 + 5, 窗体.Height);
        }

        public class 记录
        {
            public string Name { get; set; }
            public int Size { get; set; }
            public DateTime When { get; set; }
        }

        /// <summary>
        /// Puts an empty table at index 0 and the filled one at index 1, so a caller must pick the
        /// right index. The column names differ from 记录's properties in case.
        /// </summary>
        static DataSet 数据集(params object[][] 行值)
        {
            var 表 = new DataTable();
            表.Columns.Add("NAME", typeof(string));
            表.Columns.Add("size", typeof(int));
            表.Columns.Add("When", typeof(DateTime));
            foreach (var 值 in 行值) { 表.Rows.Add(值); }
            var 集 = new DataSet();
            集.Tables.Add(new DataTable());
            集.Tables.Add(表);
            return 集;
        }

        [Fact]
        public void DataSetToList_matches_columns_to_properties_ignoring_case()
        {
            var 结果 = mokuai_out.mokuai_out.DataSetToList<记录>(数据集(new object[] { "a", 3, new DateTime(2020, 5, 6) }), 1);

            var 一 = Assert.Single(结果);
            Assert.Equal("a", 一.Name);
            Assert.Equal(3, 一.Size);
            Assert.Equal(new DateTime(2020, 5, 6), 一.When);
        }

        [Fact]
        public void DataSetToList_DBNull_gives_null_or_default_and_negative_index_or_no_tables_gives_null()
        {
            // Each DBNull leaves the property at its type's default: null, 0 and the default
            // DateTime.
            var 一 = mokuai_out.mokuai_out.DataSetToList<记录>(数据集(new object[] { DBNull.Value, DBNull.Value, DBNull.Value }), 1).Single();
            Assert.Null(一.Name);
            Assert.Equal(0, 一.Size);
            Assert.Equal(default(DateTime), 一.When);

            // A negative index, a set with no tables and a null set each give null, not an empty
            // list.
            Assert.Null(mokuai_out.mokuai_out.DataSetToList<记录>(数据集(), -1));
            Assert.Null(mokuai_out.mokuai_out.DataSetToList<记录>(new DataSet(), 0));
            Assert.Null(mokuai_out.mokuai_out.DataSetToList<记录>(null, 0));
        }

        [Fact]
        public void Sort_rules_compare_numbers_sizes_and_times_instead_of_text()
        {
            表格.px排序_数值_指定列(new[] { 0 }, new[] { 1 }, new[] { 2 });

            // As numbers, 10 beats 9. Column 3 compares text, so there "10" sorts first.
            Assert.Equal(1, 表格.比较(0, "10", "9"));
            Assert.Equal(-1, 表格.比较(1, "2019-12-31", "2020-01-02"));
            // 200 KB is 200,000 bytes and 1.5 MB is 1,500,000, so the KB value sorts first.
            Assert.Equal(-1, 表格.比较(2, "200 KB", "1.5 MB"));
            Assert.Equal(-1, 表格.比较(2, "1.5 MB", "3 GB"));
            Assert.Equal(-1, 表格.比较(3, "10", "9"));
        }

        [Fact]
        public void Sort_overloads_hook_numeric_and_time_columns()
        {
            // With this overload, only the numeric rule on column 1 is checked.
            表格.px排序_数值_指定列(0, 1);
            Assert.Equal(1, 表格.比较(1, "10", "9"));

            using (var 第二 = new 测试表格())
            {
                第二.px排序_数值_指定列(new[] { 0 }, new[] { 1 });
                Assert.Equal(1, 第二.比较(0, "10", "9"));
                Assert.Equal(-1, 第二.比较(1, "2019-12-31", "2020-01-02"));
                // The two-array overload sets no size rule, so column 2 compares as text.
                Assert.Equal(-1, 第二.比较(2, "10", "9"));
            }
        }

        [Fact]
        public void Size_rules_units_and_text_without_unit()
        {
            表格.px排序_数值_指定列(new int[0], new int[0], new[] { 0 });

            Assert.Equal(-1, 表格.比较(0, "512 B", "1 KB"));
            // Units ignore case and step by 1000: 1 kb equals 1000 B, and 2 GB is 2000 MB, which
            // beats 1999 MB.
            Assert.Equal(0, 表格.比较(0, "1000 B", "1 kb"));
            Assert.Equal(1, 表格.比较(0, "2 GB", "1999 MB"));
            // Text with no known unit sorts below any sized value, and two such texts compare
            // equal whatever their numbers.
            Assert.Equal(-1, 表格.比较(0, "12 个", "1 B"));
            Assert.Equal(0, 表格.比较(0, "12 个", "无"));
            Assert.Equal(1, 表格.比较(0, "1 B", "无"));
        }

        [Fact]
        public void Empty_cells_sort_first_in_every_kind_of_column()
        {
            表格.px排序_数值_指定列(new[] { 0 }, new[] { 1 }, new[] { 2 });

            // Null and blank cells sort first in every column, even before -5 or an unsized text.
            // In the text column, null and "" compare equal.
            Assert.Equal(-1, 表格.比较(0, null, "-5"));
            Assert.Equal(1, 表格.比较(0, "-5", "  "));
            Assert.Equal(-1, 表格.比较(1, "", "1900-01-01"));
            Assert.Equal(-1, 表格.比较(2, null, "无"));
            Assert.Equal(1, 表格.比较(2, "无", ""));
            Assert.Equal(-1, 表格.比较(3, null, "a"));
            Assert.Equal(0, 表格.比较(3, "", null));
        }

        [Fact]
        public void Time_rule_takes_unparsable_text_as_1970_and_text_fallback_trims()
        {
            表格.px排序_数值_指定列(new int[0], new[] { 1 });

            // Unparsable time text counts as the Unix epoch's first day, so it equals that day and
            // sorts below the next one.
            Assert.Equal(0, 表格.比较(1, "不是时间", "1970-01-01"));
            Assert.Equal(1, 表格.比较(1, "1970-01-02", "不是时间"));
            // The text fallback trims spaces before comparing.
            Assert.Equal(0, 表格.比较(3, " abc ", "abc"));
            Assert.Equal(-1, 表格.比较(3, "abc", "abd"));
        }
    }
}

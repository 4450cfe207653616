/*
 * Binds object lists into a ListView and then resizes the hosting form to fit the items inside the
 * primary screen's working area. It also wires file drag-and-drop and custom column sorting onto a
 * DataGridView, and maps DataSet rows onto objects by property name. Binding reads each row's flag
 * property through reflection and adds items and Tags through blocking cross-thread Invoke
 * helpers. It then measures column widths and item heights on the UI thread and sets form height,
 * form width and first-column width in one step. The static main form must be assigned before
 * binding, because text-only adds marshal through it. The regex helpers keep their last match
 * collection in one static field, so a create call must come before reading counts or group text,
 * and a later create call replaces what earlier callers read.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

using txt = mokuai_out.wb1文本;
using cx = mokuai_out.cx9程序;
using kj = mokuai_out.kj1控件;
using sys = mokuai_out.xt1系统;
using fs = mokuai_out.fs1反射;
using zz = mokuai_out.zz1正则;

namespace mokuai_out
{
    /// <summary>
    /// 列表框绑定数据、窗体适应内容宽高、数据表格排序等功能
    /// </summary>
    public static class mokuai_out
    {
        /// <summary>
        /// Invoke target for adding text-only items during binding and for the main-form execution
        /// helper; while it is null those adds do nothing, because the safe-modify helper returns
        /// on a null control.
        /// </summary>
        public static System.Windows.Forms.Form zct主窗体;

        /// <summary>
        /// 数据表格拖入文件事件，回调参数为拖入的文件路径数组
        /// </summary>
        /// <param name="数据表格"></param>
        /// <param name="回调函数">参数为 string[] 文件路径</param>
        public static void sjtrwj1拖入文件_事件(this System.Windows.Forms.DataGridView 数据表格, System.Threading.WaitCallback 回调函数 = null)
        {
            // Shows a link cursor only when the drag carries a file list; any other data gets
            // None, so DragDrop is not raised for it. The grid's AllowDrop must be true for either
            // event to fire.
            数据表格.DragEnter += (sender, e) =>
            {
                if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop)) { e.Effect = System.Windows.Forms.DragDropEffects.Link; return; }
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            };

            // FileDrop data arrives as an array of paths; each element is turned into text and the
            // whole string[] is passed as the callback's object argument, so dropping two files
            // gives a two-element array. When no callback was given, nothing is called.
            数据表格.DragDrop += (sender, e) =>
            {
                var 拖入数组 = (System.Array)e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
                var 文件列表 = new System.Collections.Generic.List<string>();
                for (int i = 0; i < 拖入数组.Length; i++) { 文件列表.Add(拖入数组.GetValue(i).ToString()); }
                回调函数?.Invoke(文件列表.ToArray());
            };
        }

        /// <summary>
        /// 绑数据_调整宽高版_禁止高度超屏 本函数会动到主窗体的设置
        /// </summary>
        /// <param name="超级列表框"></param>
        /// <param name="数列">要加入的数组对象列表</param>
        /// <param name="鼠标位置_固定窗体顶边必须要设置">X为0自动按屏幕情况判断固定窗体上比如，越靠近屏幕下边越向上飘</param>
        /// <param name="窗体最小宽度"></param>
        /// <param name="是否设置非文件夹图标索引为1"></param>
        public static void bdsj1绑定数据_调整宽高_禁止高度超屏_禁止产生水平滚动条<T>
            (this System.Windows.Forms.ListView 超级列表框, System.Collections.Generic.List<T> 数列
            , System.Drawing.Point 鼠标位置_固定窗体顶边必须要设置 = new System.Drawing.Point()
            , int 窗体最小宽度 = 100, bool 是否设置非文件夹图标索引为1 = true
            , string 是否文件夹_列标题_为空将不载入文件夹图标 = "isfolder", bool 窗口是否适应内容 = true
            , bool 是否加三角形 = true, Func<bool> 中止_函数_返回是否返回 = null/*支持中途退出，比如在任务取消时退出绑定*/)
        {
            // A null list returns before clearing, so the items already shown stay in place.
            if (数列 == null) { return; }

            // Lets pending window messages run before the first abort check; aborting here also
            // leaves the previous items in place.
            System.Windows.Forms.Application.DoEvents();
            if (中止_函数_返回是否返回 != null && 中止_函数_返回是否返回()) { return; }

            // Clearing first keeps item index i aligned with list element i, which the Tag step at
            // the end of each pass relies on.
            kj.aqxg1安全修改1阻塞主线程(超级列表框, () => { 超级列表框.Items.Clear(); });

            for (var 序号 = 0; 序号 < 数列.Count; 序号++)
            {
                // Each pass's closures capture this per-iteration copy of the index.
                var i = 序号;
                var 行对象 = 数列[i];

                // With an empty flag-property name, every element is added as plain text with no
                // image, marshalled through the main form rather than the list.
                if (txt.sfwk1为空_是否(是否文件夹_列标题_为空将不载入文件夹图标))
                {
                    if (中止_函数_返回是否返回 != null && 中止_函数_返回是否返回()) { return; }
                    kj.aqxg1安全修改1阻塞主线程(zct主窗体, () => { 超级列表框.Items.Add(数列[i].ToString()); });
                }
                else
                {
                    // Reads the named property by reflection and converts it to int; a missing
                    // property, a null value or non-numeric text gives -1, which falls into the
                    // non-folder branch.
                    var 文件夹标志 = (
                        fs.qsxz取属性值_失败返回null(行对象, 是否文件夹_列标题_为空将不载入文件夹图标))
                        .dzs1到整数_失败默认返回一1_空返回失败值();

                    if (中止_函数_返回是否返回 != null && 中止_函数_返回是否返回()) { return; }

                    kj.aqxg1安全修改1阻塞主线程(超级列表框, () =>
                    {
                        // Only flag values 1, 9 and 10 get image 0 and, when requested, a "▸"
                        // second column. For example, flag 9 is shown as a folder, while flag 2
                        // takes the non-folder path.
                        if (文件夹标志 == 1 || 文件夹标志 == 9 || 文件夹标志 == 10) { 超级列表框.Items.Add(数列[i].ToString(), 0); if (是否加三角形) { 超级列表框.Items[超级列表框.Items.Count - 1].SubItems.Add("▸"); } }

                        else
                        {
                            // Non-folders get image index 1 only when that option is on; otherwise
                            // they have no image.
                            if (是否设置非文件夹图标索引为1) { 超级列表框.Items.Add(数列[i].ToString(), 1); }
                            else { 超级列表框.Items.Add(数列[i].ToString()); }

                            // The "lei" property text is cut to 64 characters and used as the
                            // tooltip only when it is longer than 32. For example, 40 characters
                            // show all 40 and 70 show the first 64; shorter text clears the
                            // tooltip.
                            var 表格类型名称 = (fs.qsxz取属性值_失败返回null(数列[i], "lei")?.ToString().qwbzb取文本左边_错误长度返回原文本(64));
                            if (i < 超级列表框.Items.Count)
                            {
                                超级列表框.Items[i].ToolTipText = (表格类型名称?.Length ?? 0) > 32 ? 表格类型名称 : ""; 
                            }
                        }
                    });
                }

                // An abort between the add and the Tag step leaves the last added item without its
                // Tag.
                if (中止_函数_返回是否返回 != null && 中止_函数_返回是否返回()) { return; }

                // Stores the source object on the matching item; the range check skips this when
                // the list holds fewer than i+1 items, for example when an add did not run.
                kj.aqxg1安全修改1阻塞主线程(超级列表框, () => { var 条目数量 = 超级列表框.Items.Count; if (i >= 0 && i < 条目数量) { 超级列表框.Items[i].Tag = 行对象; } });
            }

            if (窗口是否适应内容)
            {
                System.Windows.Forms.Application.DoEvents(); //不加会导致得到的宽度信息有误，因为访问至b时还没及时绘制完毕a
                // Last abort point; after this the form is resized.
                if (中止_函数_返回是否返回 != null && 中止_函数_返回是否返回()) { return; }


                // The resize also makes the list visible, so the early return skips the Visible
                // line below.
                超级列表框.synrkg1适应内容宽高_主窗口_最大高度为工作区高度(窗体最小宽度, 鼠标位置_固定窗体顶边必须要设置, 中止_函数_返回是否返回);


                return;
            }

            // Without fitting, only visibility is restored and the form size is left unchanged.
            kj.aqxg1安全修改1阻塞主线程(超级列表框, () => { 超级列表框.Visible = true; });
        }



        /// <summary>
        /// 绑数据_调整宽高版_禁止高度超屏_窗体顶边不固定版_适应工作区
        /// </summary>
        /// <param name="超级列表框"></param>
        /// <param name="数列">要加入的数组对象列表</param>
        /// <param name="窗体最小宽度"></param>
        public static void bdsj2绑定数据_窗体顶边不固定_适应工作区<T>(this System.Windows.Forms.ListView 超级列表框, System.Collections.Generic.List<T> 数列
            , string 是否文件夹_列标题_为空将不载入文件夹图标 = "isfolder", int 窗体最小宽度 = 100, bool 窗口是否适应内容 = true,
            string 气泡提示_列标题 = "", bool 是否加三角形 = true)
        {
            // Same icon binding as above, but it runs on the calling thread with no marshalling
            // and no abort checks, so it has to be called on the UI thread.
            if (数列 == null) { return; }

            超级列表框.Items.Clear();

            for (int i = 0; i < 数列.Count; i++)
            {
                var 行对象 = 数列[i];

                if (txt.sfwk1为空_是否(是否文件夹_列标题_为空将不载入文件夹图标)) { 超级列表框.Items.Add(数列[i].ToString()); }
                else
                {
                    // Here any positive flag counts as a folder (image 0 plus the optional arrow);
                    // a missing or non-numeric flag gives -1 and image 1. For example, 9 counts as
                    // a folder and 0 does not.
                    if ((fs.qsxz取属性值_失败返回null(行对象, 是否文件夹_列标题_为空将不载入文件夹图标)).dzs1到整数_失败默认返回一1_空返回失败值() > 0)
                    { 超级列表框.Items.Add(数列[i].ToString(), 0); if (是否加三角形) { 超级列表框.Items[超级列表框.Items.Count - 1].SubItems.Add("▸"); } }
                    else { 超级列表框.Items.Add(数列[i].ToString(), 1); }
                }

                超级列表框.Items[i].Tag = 行对象;
            }

            // No mouse position is passed, so the resize uses the default (0,0) point and takes
            // the X == 0 placement branch.
            if (窗口是否适应内容) { 超级列表框.synrkg1适应内容宽高_主窗口_最大高度为工作区高度(窗体最小宽度); return; }


        }

        /// <summary>
        /// Adds up the widths of every column except the excluded one (column 0 by default) on the
        /// UI thread; for example, columns of 150, 60 and 40 excluding column 0 give 100.
        /// </summary>
        private static int qqylk取其余列宽_安(this System.Windows.Forms.ListView 超级列表框, int 排除的列索引 = 0)
        {
            var 其余列宽 = 0;

            超级列表框.aqxg1安全修改1阻塞主线程(() => { for (int i = 0; i < 超级列表框.Columns.Count; i++) { if (i != 排除的列索引) { 其余列宽 += 超级列表框.Columns[i].Width; } } });

            return 其余列宽;
        }

        /// <summary>
        /// 同时设置窗体 以合适的横宽度大小显示
        /// </summary>
        /// <param name="图标列表"></param>
        /// <param name="窗口最小宽度"></param>
        /// <param name="鼠标位置_固定窗体顶边必须要设置"></param>
        /// <param name="中止_函数_返回是否返回"></param>
        /// <param name="包含状态栏">请你自己判断图标列表是否嵌入在窗口中</param>
        private static void synrkg1适应内容宽高_主窗口_最大高度为工作区高度(this System.Windows.Forms.ListView 图标列表, int 窗口最小宽度 = 100, System.Drawing.Point 鼠标位置_固定窗体顶边必须要设置 = new System.Drawing.Point(), Func<bool> 中止_函数_返回是否返回 = null, bool 包含状态栏 = true)
        {
            // All measurements below are taken first and then applied together in one UI-thread
            // block; the form is found through a FindForm call that is marshalled when needed.
            var 超级菜单所在窗体 = 图标列表.qkjszct取控件所在窗体_安();

            var 工作区宽度_本窗口 = sys.qkd取宽度_工作区();

            var 其余列宽度 = 图标列表.qqylk取其余列宽_安();

            // Auto-sizes column 0 to its content and reads back the width that results.
            var 第一列的宽度 = kj1控件.synrkd适应内容宽度_返回新宽度_安(图标列表);

            int 额外加宽 = 5;

            // Example: column 0 at 150 and the other columns at 60, plus 5, gives 215.
            var 新宽度_窗口 = 第一列的宽度 + 其余列宽度 + 额外加宽;

            // The width cap is the working-area width divided by 3.6; for example, 1920 / 3.6
            // gives 533.
            var 最大宽度_窗口 = (int)(工作区宽度_本窗口 / 窗口最大宽度_屏幕比例);

            var 所有项目高度 = 图标列表.qsyxmgd取所有项目高度_安();

            // Example: 30 items × 20 px = 600, list Top 30, status bar 22, extra 5 gives 657.
            var 新窗口高度 = 所有项目高度 + 图标列表.Top + (包含状态栏 ? 22 : 0) + 额外加宽;

            var 工作区高度 = xt1系统.qgd取高度_工作区();

            var sfyxxgdt有竖向滚动条_是否 = false;

            if (中止_函数_返回是否返回 != null && 中止_函数_返回是否返回()) { return; }

            超级菜单所在窗体.aqxg1安全修改1阻塞主线程(() =>
            {
                // An X of 0 means there is no anchor point. A form that is too tall fills the
                // working area from Top 0; otherwise it keeps its Top but is lifted so its bottom
                // stays inside. For example, height 657 at Top 500 in a 1040 area moves to Top
                // 383. With a nonzero X the top is anchored at Y and the height is cut to area
                // minus Y on overflow, so Y 600 gives 440.
                if (鼠标位置_固定窗体顶边必须要设置.X == 0 )
                {
                    if (新窗口高度 > 工作区高度)
                    {
                        超级菜单所在窗体.Height = 工作区高度;
                        超级菜单所在窗体.Top = 0;
                        sfyxxgdt有竖向滚动条_是否 = true;
                    }
                    else
                    {
                        超级菜单所在窗体.Height = 新窗口高度;
                        if (超级菜单所在窗体.Height + 超级菜单所在窗体.Top > 工作区高度) { 超级菜单所在窗体.Top = 工作区高度 - 超级菜单所在窗体.Height; }
                        sfyxxgdt有竖向滚动条_是否 = false;
                    }

                }
                else if (鼠标位置_固定窗体顶边必须要设置.Y + 新窗口高度 > 工作区高度)
                { 超级菜单所在窗体.Height = 工作区高度 - 鼠标位置_固定窗体顶边必须要设置.Y; sfyxxgdt有竖向滚动条_是否 = true; }
                else { 超级菜单所在窗体.Height = 新窗口高度; sfyxxgdt有竖向滚动条_是否 = false; }

                // Width is clamped between the minimum and the cap, and column 0 gets the chosen
                // width minus the other columns. In the two clamped cases the list is 5 px wider
                // than the form. For example, 215 lies within 100..533, giving form 215, list 215
                // and column 0 155.
                if (新宽度_窗口 < 窗口最小宽度)
                {
                    超级菜单所在窗体.Width = 窗口最小宽度;
                    图标列表.Width = 窗口最小宽度 + 额外加宽;
                    图标列表.Columns[0].Width = 窗口最小宽度 - 其余列宽度;
                }
                else if (新宽度_窗口 > 最大宽度_窗口)
                {
                    超级菜单所在窗体.Width = 最大宽度_窗口;
                    图标列表.Width = 最大宽度_窗口 + 额外加宽;
                    图标列表.Columns[0].Width = 最大宽度_窗口 - 其余列宽度;
                }
                else
                {
                    超级菜单所在窗体.Width = 新宽度_窗口;
                    图标列表.Width = 新宽度_窗口;
                    图标列表.Columns[0].Width = 新宽度_窗口 - 其余列宽度;
                }

                // A cut height means the list scrolls vertically, so 19 px is added to the form
                // width.
                if (sfyxxgdt有竖向滚动条_是否) { 超级菜单所在窗体.Width += 19; }


                // Visibility is restored only here, after sizing has finished.
                图标列表.Visible = true;

                图标列表.Refresh();

            });

        }

        /// <summary>
        /// 将 DataSet 中指定表的各行按列名与属性名（不区分大小写）对应，转为对象列表
        /// </summary>
        /// <param name="dataSet"></param>
        /// <param name="tableIndex"></param>
        /// <returns></returns>
        public static System.Collections.Generic.IList<T> DataSetToList<T>(System.Data.DataSet dataSet, int tableIndex)
        {
            // Returns null for a null set, a set with no tables or a negative index; a table with
            // no rows gives an empty list. T needs a public parameterless constructor.
            if (dataSet == null || dataSet.Tables.Count <= 0 || tableIndex < 0) return null;
            System.Data.DataTable table = dataSet.Tables[tableIndex];
            System.Collections.Generic.IList<T> result = new System.Collections.Generic.List<T>();
            for (int j = 0; j < table.Rows.Count; j++)
            {
                T _t = System.Activator.CreateInstance<T>();
                // Properties are read for each row from the new instance's runtime type.
                System.Reflection.PropertyInfo[] propertys = _t.GetType().GetProperties();
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    foreach (System.Reflection.PropertyInfo pi in propertys)
                    {
                        // Column names match property names ignoring case, so a column "USER_NAME"
                        // fills a property User_Name. Only the first matching property is set (see
                        // the break). Unmatched columns and properties are left untouched.
                        if (table.Columns[i].ColumnName.ToUpper().Equals(pi.Name.ToUpper()))
                        {
                            // DBNull sets the property to null; other values are assigned as they
                            // are, so the cell type must be assignable to the property type.
                            if (table.Rows[j][i] != DBNull.Value)
                            {
                                // This DateTime branch uses 1970-01-01 only when the cell itself
                                // is null.
                                if (pi.PropertyType == typeof(System.DateTime)) { pi.SetValue(_t, (table?.Rows?[j]?[i] ?? txt.mrrz默认日期), null); }
                                else { pi.SetValue(_t, table.Rows[j][i], null); }
                            }
                            else { pi.SetValue(_t, null, null); }
                            break;
                        }
                    }
                }
                result.Add(_t);
            }
            return result;
        }


        /// <summary>
        /// Divisor for the width cap: the window is at most 1/3.6 (about 28%) of the working-area
        /// width.
        /// </summary>
        private static double 窗口最大宽度_屏幕比例 = 3.6;

        /// <summary>
        /// 按数字排序 指定列
        /// </summary>
        /// <param name="新列表框"></param>
        /// <param name="数值排序的列"></param>
        /// <param name="时间排序的列"></param>
        /// <param name="文件大小排序的列"></param>
        public static void px排序_数值_指定列(this System.Windows.Forms.DataGridView 新列表框, int[] 数值排序的列, int[] 时间排序的列, int[] 文件大小排序的列)
        {
            // Each call adds another SortCompare handler, so calling twice on one grid runs both.
            // The grid raises SortCompare only when it is not data-bound.
            新列表框.SortCompare += (sender, e) =>
            {
                排序判断(e, 数值排序的列, 时间排序的列, 文件大小排序的列);
            };
        }

        /// <summary>
        /// 按数字排序 指定列
        /// </summary>
        /// <param name="新列表框"></param>
        /// <param name="数值排序的列"></param>
        public static void px排序_数值_指定列(this System.Windows.Forms.DataGridView 新列表框, params int[] 数值排序的列)
        {
            // Params form: px(grid, 2, 3) sorts columns 2 and 3 numerically, with empty size and
            // time lists.
            新列表框.SortCompare += (sender, e) =>
            {
                排序判断(e, 数值排序的列, new int[] { }, new int[] { });
            };
        }

        /// <summary>
        ///  按数字排序 指定列+时间排序 指定列
        /// </summary>
        /// <param name="新列表框"></param>
        /// <param name="数值排序的列"></param>
        /// <param name="时间排序的列"></param>
        public static void px排序_数值_指定列(this System.Windows.Forms.DataGridView 新列表框, int[] 数值排序的列, int[] 时间排序的列)
        {
            // Numeric plus time columns, with no file-size columns.
            新列表框.SortCompare += (sender, e) =>
            {
                排序判断(e, 数值排序的列, 时间排序的列, new int[] { });
            };
        }

        /// <summary>
        /// Checks run in order: numeric, file size, time, then text. A column listed in more than
        /// one array uses the first match. Each branch sets SortResult to -1, 0 or 1 and marks the
        /// event handled, so the grid's own comparison is skipped. The numeric array must be
        /// non-null, because only the other two are null-checked.
        /// </summary>
        private static void 排序判断(System.Windows.Forms.DataGridViewSortCompareEventArgs e, int[] 数值排序的列, int[] 时间排序的列, int[] 文件大小排序的列)
        {
            decimal first;
            decimal second;
            if (数值排序的列.Contains(e.Column.Index))
            {
                // Empty cells map to -100000 so they sort before ordinary values; text that fails
                // decimal parsing becomes 0, so "abc" sorts together with "0".
                if (e.CellValue1 == null || e.CellValue1.ToString().Trim().sfwk1为空_是否()) { first = -100000; }
                else { decimal.TryParse(e.CellValue1.ToString().Trim(), out first); }

                if (e.CellValue2 == null || e.CellValue2.ToString().Trim().sfwk1为空_是否()) { second = -100000; }
                else { decimal.TryParse(e.CellValue2.ToString().Trim(), out second); }

                if (first < second)
                {
                    e.SortResult = -1;
                }
                else if (first == second)
                {
                    e.SortResult = 0;
                }
                else
                {
                    e.SortResult = 1;
                }
                e.Handled = true;
            }
            else if (文件大小排序的列 != null && 文件大小排序的列.Length > 0 && 文件大小排序的列.Contains(e.Column.Index))
            {
                if (e.CellValue1 == null || e.CellValue1.ToString().Trim().sfwk1为空_是否()) { first = -100000; }
                else
                {
                    var 待计算 = e.CellValue1.ToString().Trim();
                    // Finds numbers of up to four digits with an optional one- or two-digit
                    // fraction; the result goes into the shared regex state and is read back at
                    // once through group 1.
                    zz.cj创建(待计算, @"([0-9]{1,4}(\.[0-9]{1,2})?)");
                    if (zz.ppsl匹配数量 <= 0) { first = -10000; }
                    else
                    {
                        var 数值 = zz.qzppwb取子匹配文本(0, 1);

                        int 单位 = 1;

                        // The unit is the first letter found in the order k, m, g, b, using powers
                        // of 1000. For example, "1.5 MB" gives 1.5 × 1,000,000 = 1,500,000, and
                        // "512 B" gives 512.
                        if (待计算.ToLower().Contains("k")) { 单位 = 1000; }
                        else if (待计算.ToLower().Contains("m")) { 单位 = 1000 * 1000; }
                        else if (待计算.ToLower().Contains("g")) { 单位 = 1000 * 1000 * 1000; }
                        else if (待计算.ToLower().Contains("b")) { 单位 = 1; }
                        else { 单位 = -1; }

                        // Unitless or unparseable sizes become -10000, which sorts after empty
                        // cells (-100000) but before real sizes.
                        if (单位 == -1) { first = -10000; }

                        else if (!decimal.TryParse(数值, out first)) { first = -10000; }
                        else { first = first * 单位; }
                    }

                }

                if (e.CellValue2 == null || e.CellValue2.ToString().Trim().sfwk1为空_是否()) { second = -100000; }
                else
                {
                    // The second cell goes through the same parsing as the first.
                    var 待计算 = e.CellValue2.ToString().Trim();
                    zz.cj创建(待计算, @"([0-9]{1,4}(\.[0-9]{1,2})?)");
                    if (zz.ppsl匹配数量 <= 0) { second = -10000; }
                    var 数值 = zz.qzppwb取子匹配文本(0, 1);

                    int 单位 = 1;

                    if (待计算.ToLower().Contains("k")) { 单位 = 1000; }
                    else if (待计算.ToLower().Contains("m")) { 单位 = 1000 * 1000; }
                    else if (待计算.ToLower().Contains("g")) { 单位 = 1000 * 1000 * 1000; }
                    else if (待计算.ToLower().Contains("b")) { 单位 = 1; }
                    else { 单位 = -1; }

                    if (单位 == -1) { second = -10000; }

                    else if (!decimal.TryParse(数值, out second)) { second = -10000; }
                    else { second = second * 单位; }
                }

                if (first < second)
                {
                    e.SortResult = -1;
                }
                else if (first == second)
                {
                    e.SortResult = 0;
                }
                else
                {
                    e.SortResult = 1;
                }
                e.Handled = true;
            }
            else if (时间排序的列 != null && 时间排序的列.Length > 0 && 时间排序的列.Contains(e.Column.Index))
            {
                long First, Second;
                // Times compare as file-time ticks. An empty cell gives -100000, which sorts
                // before any date; unparseable text counts as 1970-01-01 through the parse helper.
                if (e.CellValue1 == null || e.CellValue1.ToString().Trim().sfwk1为空_是否()) { First = -100000; }
                else { var 时间结构 = e.CellValue1.ToString().Trim().dsj到时间_失败返回1970(); First = 时间结构.ToFileTime(); }

                if (e.CellValue2 == null || e.CellValue2.ToString().Trim().sfwk1为空_是否()) { Second = -100000; }
                else { var 时间结构 = e.CellValue2.ToString().Trim().dsj到时间_失败返回1970(); Second = 时间结构.ToFileTime(); }

                if (First < Second)
                {
                    e.SortResult = -1;
                }
                else if (First == Second)
                {
                    e.SortResult = 0;
                }
                else
                {
                    e.SortResult = 1;
                }
                e.Handled = true;
            }
            else
            {
                // The fallback compares trimmed text with the culture-sensitive string.Compare;
                // null or empty cells become a single space.
                var first1 = (e.CellValue1 == null || e.CellValue1.ToString().Trim().sfwk1为空_是否()) ? " " : e.CellValue1.ToString().Trim();
                var second1 = (e.CellValue2 == null || e.CellValue2.ToString().Trim().sfwk1为空_是否()) ? " " : e.CellValue2.ToString().Trim();
                e.SortResult = string.Compare(first1, second1);
                e.Handled = true;
            }
        }

    }


    internal static class xt1系统
    {
        public static int qgd取高度_工作区()
        {
            // The working area excludes the taskbar and docked bars, and this value always refers
            // to the primary screen, even when the form is on another monitor.
            return System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;//能布局的有效高度
        }
        public static int qkd取宽度_工作区()
        {
            return System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
        }

    }


    internal static class kj1控件
    {



        /// <summary>
        /// 安全修改控件，跨线程时通过 Invoke 阻塞执行
        /// </summary>
        /// <param name="控件"></param>
        /// <param name="无参函数"></param>

        public static void aqxg1安全修改1阻塞主线程(this System.Windows.Forms.Control 控件, Action 无参函数)
        {
            // With a null control or a null action, nothing runs.
            if (无参函数 == null || 控件 == null) { return; }

            // Any exception from the action or from Invoke is caught and dropped, so callers see
            // no error and their captured results keep their starting values, such as 0 in the
            // measuring helpers.
            try
            {
                // Off the UI thread, Invoke blocks the caller until the action finishes on the
                // control's thread. On the UI thread the action runs directly only once a handle
                // exists; otherwise the debug popup is shown and the action is skipped.
                if (控件.InvokeRequired) { 控件.Invoke(无参函数); }
                else
                {
                    if (!控件.IsHandleCreated) { "控件句柄未创建，可能无法安全执行".tstc调试弹窗(); return; }

                    无参函数();
                }
            }
            catch (Exception) { }

        }

        /// <summary>
        /// 安全修改_通过所属控件执行
        /// </summary>
        /// <param name="控件_toolstripitem"></param>
        /// <param name="无参函数"></param>
        public static void aqxg1安全修改1阻塞主线程(this System.Windows.Forms.ToolStripItem 控件_toolstripitem, Action 无参函数)
        { if (无参函数 == null || 控件_toolstripitem == null) return; aqxg1安全修改1阻塞主线程(控件_toolstripitem.Owner, 无参函数); }

        /// <summary>
        /// 调试用，调试模式开启时弹窗提示，便于开发测试中发现问题
        /// </summary>
        /// <param name="提示文本"></param>
        public static void tstc调试弹窗(this string 提示文本) { if (cx.tsms调试模式_主弹窗提醒我) { System.Windows.Forms.MessageBox.Show(提示文本); } }

        /// <summary>
        /// 在不支持自动调整高度的情况下，返回超级菜单项目的所有高度
        /// </summary>
        /// <param name="超级列表框"></param>
        /// <param name="无项目_默认高度">没有项目时返回的高度</param>
        /// <returns></returns>
        public static int qsyxmgd取所有项目高度_安(this System.Windows.Forms.ListView 超级列表框, int 无项目_默认高度 = 26)
        {
            // The result is filled in by the closure and stays 0 if the action could not run.
            int 返回值 = 0;

            超级列表框.aqxg1安全修改1阻塞主线程(() =>
            {
                int 条目数量 = 超级列表框.Items.Count;
                if (条目数量 <= 0) { 返回值 = 无项目_默认高度; return; }
                // Uses the last item's row height times the item count, which assumes equal row
                // heights; 30 items with 20-px rows give 600.
                var rect = 超级列表框.GetItemRect(条目数量 - 1);
                返回值 = rect.Height * 条目数量;
            });

            return 返回值;
        }

        /// <summary>
        /// 适应列宽度，指定第一列。返回第一列的新宽度
        /// </summary>
        /// <param name="超级列表框"></param>
        /// <returns></returns>
        public static int synrkd适应内容宽度_返回新宽度_安(this System.Windows.Forms.ListView 超级列表框)
        {
            var 新宽度 = 0;

            超级列表框.aqxg1安全修改1阻塞主线程(() =>
            {
                // A width of -1 makes the ListView size column 0 to its longest item text; reading
                // the width back gives that value in pixels.
                超级列表框.Columns[0].Width = -1;
                新宽度 = 超级列表框.Columns[0].Width;
            });

            return 新宽度;
        }

        /// <summary>
        /// 在主窗体线程内执行
        /// </summary>
        /// <param name="无参函数"></param>
        public static void aqzx1安全执行_线程内_阻塞主窗体_禁止在load中使用(Action 无参函数) { aqzx4安全执行_线程内_禁止在load中使用(mokuai_out.zct主窗体, 无参函数); }

        /// <summary>
        /// 在指定窗体线程内执行，窗体不可用时直接执行
        /// </summary>
        /// <param name="控件所在窗体"></param>
        /// <param name="无参函数"></param>
        public static void aqzx4安全执行_线程内_禁止在load中使用(this System.Windows.Forms.Form 控件所在窗体, Action 无参函数)
        {
            // Invoke blocks until the action is done; a null or disposed form falls back to
            // running the action on the current thread.
            if (控件所在窗体 != null && !控件所在窗体.IsDisposed)
            {
                控件所在窗体?.Invoke(new System.EventHandler((ss, ee) => { 无参函数?.Invoke(); }));
            }
            else { 无参函数?.Invoke(); }
        }
    }

    /// <summary>
    /// 存放与“反射机制”相关的函数库
    /// </summary>
    internal static class fs1反射
    {


        /// <summary>
        ///   <para>用反射的方式通过使用对象及其属性名称来<b>获取指定属性的值</b></para>
        ///   <para>【属性名大小写敏感】</para>
        ///   <para>如果查询不到指定的属性则直接返回null</para>
        /// </summary>
        /// <param name="obj">要从中查询属性值的对象</param>
        /// <param name="属性名">属性名称</param>
        /// <returns>返回查询到的属性值，如果查询不到指定的属性则直接返回null</returns>
        public static object qsxz取属性值_失败返回null(this object obj, string  属性名)
        {
            // Looks up a public property by its exact, case-sensitive name on the runtime type. A
            // missing name returns null, the same as a property holding null. obj must not be
            // null.
            PropertyInfo propOwner = obj.GetType().GetProperty(属性名);
            //获取属性值
            if (propOwner != null) { return propOwner.GetValue(obj, null); }
            else { return null; }
        }
    }



    /// <summary>
    ///  本类为 _文本操作_的函数存放地
    /// </summary>
    internal static class wb1文本
    {

        /// <summary>
        /// 取文本左边指定长度，长度不合法时返回原文本
        /// </summary>
        /// <param name="被取的文本"></param>
        /// <param name="要取的长度"></param>
        /// <returns></returns>
        public static string qwbzb取文本左边_错误长度返回原文本(this string 被取的文本, int 要取的长度)
        {
            // A length of 0, a negative length or one beyond the text returns the text unchanged:
            // ("abcdef", 3) gives "abc", and ("abc", 10) gives "abc".
            if (要取的长度 > 0 && 要取的长度 <= 被取的文本.Length) { return 被取的文本.Substring(0, 要取的长度); }
            return 被取的文本;
        }

        /// <summary>
        /// Returns null when the control is not placed on a form.
        /// </summary>
        public static System.Windows.Forms.Form qkjszct取控件所在窗体_安(this System.Windows.Forms.Control 控件)
        {
            System.Windows.Forms.Form form = null; /* 针对跨线程的安全执行*/if (控件.InvokeRequired) { 控件.Invoke(new Action(() => { form = 控件.FindForm(); })); } else { form = 控件.FindForm(); }
            return form;
        }

        /// <summary>
        /// 转为整数，失败或为空返回失败值
        /// </summary>
        /// <param name="将转为int的对象"></param>
        /// <param name="失败返回"></param>
        /// <returns></returns>
        public static int dzs1到整数_失败默认返回一1_空返回失败值(this object 将转为int的对象, int 失败返回 = -1)
        {
            // A null object or empty text returns the fallback directly.
            if (将转为int的对象.sfwk1为空_是否()) { return 失败返回; }
            // TryParse below writes into the parameter itself and sets it to 0 on failure, so the
            // original fallback is saved here first.
            int 默认返回 = 失败返回;
            // For example, "12" gives 12, while "3.5" or "abc" give -1 with the default fallback.
            if (int.TryParse(将转为int的对象.ToString(), out 失败返回)) { return 失败返回; }
            return 默认返回;
        }

        /// <summary>
        /// 格式化文本
        /// </summary>
        /// <param name="待构成文本">类似 c/c++的printf用法</param>
        /// <param name="文本_元素_可为null">如果参数为null，则以空文本格式化</param>
        /// <returns></returns>
        public static string gc1构成(this string 待构成文本, params object[] 文本_元素_可为null)
        { if (文本_元素_可为null == null) { return String.Format(待构成文本, ""); } return String.Format(待构成文本, 文本_元素_可为null); }

        /// <summary>
        /// 转为时间，失败返回1970-01-01
        /// </summary>
        /// <param name="日期时间_文本"></param>
        /// <returns></returns>
        public static DateTime dsj到时间_失败返回1970(this object 日期时间_文本)
        {
            // Null, empty and unparseable input all give 1970-01-01.
            if (日期时间_文本.sfwk1为空_是否()) { return mrrz默认日期; }
            DateTime 系统换算后的时间;
            // Parsing follows the current culture's date formats.
            return System.DateTime.TryParse(日期时间_文本.ToString(), out 系统换算后的时间) ? 系统换算后的时间 : mrrz默认日期;
        }

        /// <summary>
        /// <para>判断文本是否为空，输入控制判断是否先排除文本前后的空格</para></summary>
        /// <param name="需判断的文本"></param>
        /// <param name="是否先排除前后空格"></param>
        /// <returns></returns>
        public static bool sfwk1为空_是否(this object 需判断的文本, bool 是否先排除前后空格 = false)
        {
            // Tests the ToString() text of any object. Whitespace-only text counts as non-empty
            // unless trimming is requested: "  " gives false by default and true with trimming.
            return 需判断的文本 == null ? true : (是否先排除前后空格 ? string.IsNullOrEmpty(需判断的文本.ToString().Trim()) : string.IsNullOrEmpty(需判断的文本.ToString()));
        }


        /// <summary>
        /// Returns a new value on each read; used as the fallback date throughout.
        /// </summary>
        public static System.DateTime mrrz默认日期 { get { return new System.DateTime(1970, 1, 1); } }

    }

    /// <summary>
    /// <para>本类主要为处理 正则表达式 提供各种功能</para>
    /// </summary>
    internal static class zz1正则
    {
        /// <summary>
        /// Holds the last result of the returning create method and is shared by all callers.
        /// </summary>
        private static System.Text.RegularExpressions.MatchCollection _收集到的集合;

        /// <summary>
        /// <para> 创建正则表达式操作过程中所需要的收集结构。此方法将收集到的集合放在内部，并同时返回 </para>
        /// </summary>
        /// <param name="源码">需要匹配处理的源文本</param>
        /// <param name="正则表达式公式">用来执行正则表达式的公式</param>
        public static System.Text.RegularExpressions.MatchCollection cj创建(string 源码, string 正则表达式公式)
        {
            // Builds a new Regex on every call; the match collection is both stored and returned.
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(正则表达式公式);
            return _收集到的集合 = r.Matches(源码);
        }

        /// <summary>
        /// 创建正则表达式操作过程中所需要的收集结构，创建后的结构放在从外部传入的参数中
        /// </summary>
        /// <param name="源码"></param>
        /// <param name="正则表达式公式"></param>
        /// <param name="收集到的集合"></param>
        public static void cj创建(string 源码, string 正则表达式公式, out System.Text.RegularExpressions.MatchCollection 收集到的集合)
        {
            // Leaves the shared field untouched, so readers of the shared state still see the
            // previous result.
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(正则表达式公式);
            System.Text.RegularExpressions.MatchCollection result = r.Matches(源码);
            收集到的集合 = result;
        }

        /// <summary> <para> 根据参数返回获取到的匹配次数 </para> </summary>
        public static int qppsl取匹配数量(System.Text.RegularExpressions.MatchCollection 收集到的集合) { return 收集到的集合.Count; }

        /// <summary>
        /// Reads the shared collection, so calling it before any create call dereferences a null
        /// field.
        /// </summary>
        public static int  ppsl匹配数量 { get { return _收集到的集合.Count; } } 

        /// <summary> <para> 获取匹配到的文本，输入需要的匹配索引；无匹配时返回空白 </para> </summary>
        public static string qppwb取匹配文本(System.Text.RegularExpressions.MatchCollection 收集到的集合, int 匹配索引)
        { if (收集到的集合.Count > 0) { return 收集到的集合[匹配索引].ToString(); } else { return ""; } }
        /// <summary>
        /// Returns the whole match text at the given index, or "" when there are no matches; an
        /// index past the count while matches exist is out of range.
        /// </summary>
        public static string qppwb取匹配文本(int 匹配索引)
        { if (_收集到的集合.Count > 0) { return _收集到的集合[匹配索引].ToString(); } else { return ""; } }


        /// <summary> <para> 获取子匹配的关键文本的数量 </para> </summary>
        public static int qzppsl取子匹配数量(System.Text.RegularExpressions.MatchCollection 收集到的集合)
        {
            // Subtracting 1 leaves out group 0, the whole match. The size pattern in the sort code
            // has two capture pairs and gives 2. Returns -1 for a null collection or one with no
            // matches.
            if (收集到的集合 != null) { if (qppsl取匹配数量(收集到的集合) > 0) { return 收集到的集合[0].Groups.Count - 1; } return -1; }
            else { return -1; }
        }
        /// <summary>
        /// Same count as above, taken from the shared field.
        /// </summary>
        public static int zppsl子匹配数量
        {
            get
            {
                if (_收集到的集合 != null) { if (ppsl匹配数量 > 0) { return _收集到的集合[0].Groups.Count - 1; } return -1; }
                else { return -1; }
            }
        }

        /// <summary>
        /// <para> 获取当前源码文本中统计特征文本出现的次数 </para>
        /// </summary>
        public static int qwbcxcs取文本出现次数(this string 源码, string 统计的文本)
        {
            zz4正则 匹配统计_本函数内部调用了全匹配法 = new zz4正则(源码, 统计的文本);
            return 匹配统计_本函数内部调用了全匹配法.ppsl匹配数量;
        }

        /// <summary> 根据【设定的顺序】寻找其中的非空文本，返回第一个非空的子匹配文本，都为空时返回空文本 </summary>
        /// <param name="收集到的集合"></param>
        /// <param name="匹配索引">第几个匹配文本</param>
        /// <param name="非空提取顺序">比如"0123"表示依次获取第0个、第1个、第2...按这个顺序看是否为空</param>
        public static string qzppwb取子匹配文本_顺序非空(System.Text.RegularExpressions.MatchCollection 收集到的集合, int 匹配索引, string 非空提取顺序)
        {
            // Each character of the order string is one group number, so "102" tries group 1, then
            // 0, then 2 and returns the first that is not empty after trimming; if all are empty,
            // the result is "".
            for (var i子顺序 = 0; i子顺序 < 非空提取顺序.Length; i子顺序++)
            {
                // The character's text is converted to its digit, and non-digits become -1.
                var 找到的子文本 = qzppwb取子匹配文本(收集到的集合, 匹配索引, 非空提取顺序[i子顺序].dzs1到整数_失败默认返回一1_空返回失败值());
                if (!找到的子文本.sfwk1为空_是否(true)) { return 找到的子文本; }
            }
            return "";
        }

        /// <summary>
        /// <para>获取匹配文本内的子匹配内容</para>
        /// </summary>
        /// <param name="收集到的集合"></param>
        /// <param name="匹配索引">第几个总匹配文本</param>
        /// <param name="子匹配索引_从1开始">在第 [匹配索引] 个总匹配文本内，取该文本内的第几个子表达式，指 (.*?) 等子表达式</param>
        /// <returns></returns>
        public static string qzppwb取子匹配文本(System.Text.RegularExpressions.MatchCollection 收集到的集合, int 匹配索引, int 子匹配索引_从1开始)
        {
            // Returns "" when the match index is at or past the match count, or when the group
            // index is beyond the capture groups; group 0 gives the whole match.
            if (匹配索引 >= qppsl取匹配数量(收集到的集合) || 子匹配索引_从1开始 > qzppsl取子匹配数量(收集到的集合)) { return ""; } return 收集到的集合[匹配索引].Groups[子匹配索引_从1开始].Value;
        }

        /// <summary>
        /// <para>获取匹配文本内的子匹配内容</para>
        /// </summary>
        /// <param name="匹配索引">第几个总匹配文本</param>
        /// <param name="子匹配索引_从1开始">在第 [匹配索引] 个总匹配文本内，取该文本内的第几个子表达式，指 (.*?) 等子表达式</param>
        /// <returns></returns>
        public static string qzppwb取子匹配文本(int 匹配索引, int 子匹配索引_从1开始)
        {
            // Same lookup over the shared state. In the sort code, (0, 1) returns the first
            // match's group 1, for example "1.5" from "1.5 MB".
            if (匹配索引 >= ppsl匹配数量 || 子匹配索引_从1开始 > zppsl子匹配数量) { return ""; } return _收集到的集合[匹配索引].Groups[子匹配索引_从1开始].Value;
        }

        /// <summary>
        ///判断文本是否满足指定的正则表达式，源文本为null或空时直接返回 源文本null空_返回值
        /// </summary>
        /// <param name="待匹配文本"></param>
        /// <param name="正则表达式"></param>
        /// <param name="区分大小写"></param>
        /// <param name="源文本null空_返回值">源文本null空_返回值，！默认是返回false值</param>
        /// <returns></returns>
        public static bool sfpp1是否匹配_正则(this string 待匹配文本, string 正则表达式, bool 区分大小写 = true, bool 源文本null空_返回值 = false) { if (待匹配文本.sfwk1为空_是否()) { return 源文本null空_返回值; } return ((区分大小写) ? (Regex.IsMatch(待匹配文本, 正则表达式)) : (Regex.IsMatch(待匹配文本, 正则表达式, RegexOptions.IgnoreCase))); }

        /// <summary>
        /// 批量删掉匹配到的文本内的正则
        /// </summary>
        /// <param name="待替换文本"></param>
        /// <param name="正则表达式"></param>
        /// <returns></returns>
        public static string sc删除_正则(this string 待替换文本, params string[] 正则表达式)
        {
            // Patterns are applied one after another, each to the result of the one before.
            for (int i = 0; i < 正则表达式.Length; i++) { 待替换文本 = Regex.Replace(待替换文本, 正则表达式[i], ""); }
            return 待替换文本;
        }

        /// <summary>
        /// 将一个文本中的一组字符串替换为另外一组字符
        /// </summary>
        /// <param name="待替换文本"></param>
        /// <param name="被替换文本"></param>
        /// <param name="用来替换的文本"></param>
        /// <returns></returns>
        public static string thyc1替换一次_从返回值中取(this string 待替换文本, string[] 被替换文本, string[] 用来替换的文本)
        {
            // Null or empty input returns "" rather than null.
            if (待替换文本.sfwk1为空_是否()) { return ""; }
            // Pairs are matched by index and applied in order, so a later pair can change text
            // that an earlier one inserted: ["a","b"]→["b","c"] turns "a" into "c". The
            // replacement array must be at least as long as the search array.
            for (int i = 0; i < 被替换文本.Length; i++) { 待替换文本 = 待替换文本.Replace(被替换文本[i], 用来替换的文本[i]); }
            return 待替换文本;
        }

        /// <summary>
        /// 将一个文本中在<b>正则表达式中匹配的字符，都替换为另外一组字符</b>
        /// </summary>
        /// <param name="待替换文本"></param>
        /// <param name="正则表达式"></param>
        /// <param name="用来替换的文本"></param>
        /// <returns></returns>
        public static string th1替换_从返回值中取(this string 待替换文本, string 正则表达式, string 用来替换的文本 = "")
        { return Regex.Replace(待替换文本, 正则表达式, 用来替换的文本); }

        /// <summary>
        /// <b>正则表达式</b>与替换一次  <b>-从返回值中取</b>
        /// </summary>
        /// <param name="待替换文本"></param>
        /// <param name="正则表达式"></param>
        /// <param name="用来替换的文本"></param>
        /// <returns></returns>
        public static string thyc1替换一次_从返回值中取(this string 待替换文本, string 正则表达式, string 用来替换的文本 = "")
        { if (待替换文本.sfwk1为空_是否()) { return ""; } Regex r = new Regex(正则表达式); return r.Replace(待替换文本, 用来替换的文本, 1); }

        /// <summary>
        /// 将网页转义的正则转为本地正则
        /// </summary>
        /// <param name="网页正则"></param>
        /// <returns></returns>
        public static string dbdzz到本地正则(this string 网页正则) { return 网页正则.Replace("&lt;", "<").Replace("&quot;", "\"").Replace("&gt;", ">").Replace("&#39;", "'"); }

    }

}

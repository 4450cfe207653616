/*
 * Two UI tests for Form1. The first places a window under the pointer, starts the built program
 * under mono and expects it to exit within 30 seconds after printing one Explorer line for the
 * folder of the process that owns that window. The second moves the pointer to the screen's far
 * corner and checks that a Form1 stays open and visible.
 */
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using 打开鼠标所在窗口路径;
using Xunit;

namespace tests
{
    /// <summary>Needs the user32 stand-in on LD_LIBRARY_PATH and the Explorer stand-in on PATH.</summary>
    public class Form1Tests
    {
        [Fact]
        public void Program_opens_folder_of_window_under_pointer_and_ends()
        {
            using (var 窗口 = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(200, 200), Size = new Size(200, 150) })
            {
                窗口.Show();
                // The point lies inside the window, which spans 200 to 400 across and 200 to 350
                // down.
                Cursor.Position = new Point(300, 270);
                // Processes pending messages so the window is shown and in place before the child
                // process looks for it.
                Application.DoEvents();

                var 启动 = new ProcessStartInfo("mono", "\"" + typeof(Form1).Assembly.Location + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
                using (var 程序 = Process.Start(启动))
                {
                    var 已结束 = 程序.WaitForExit(30000);
                    // A child that hangs is killed so it does not outlive the test, and only then
                    // does the assert fail.
                    if (!已结束) { 程序.Kill(); }
                    Assert.True(已结束);
                    // The window under the pointer belongs to this process, so the expected folder
                    // and file come from this process's main module.
                    var 路径 = Process.GetCurrentProcess().MainModule.FileName;
                    Assert.Equal("Explorer: open folder " + Path.GetDirectoryName(路径) + ", select " + Path.GetFileName(路径), 程序.StandardOutput.ReadToEnd().Trim());
                }
            }
        }

        [Fact]
        public void Form1_stays_open_over_no_window()
        {
            // Two pixels in from the bottom-right corner, where the test expects no window.
            Cursor.Position = new Point(Screen.PrimaryScreen.Bounds.Right - 2, Screen.PrimaryScreen.Bounds.Bottom - 2);
            Application.DoEvents();
            using (var 窗体 = new Form1())
            {
                窗体.Show();
                Application.DoEvents();
                Assert.False(窗体.IsDisposed);
                Assert.True(窗体.Visible);
            }
        }
    }
}

using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace 打开鼠标所在窗口路径
{
	public class Form1 : Form
	{
		[DllImport("user32.dll", EntryPoint = "WindowFromPoint")]
		public static extern IntPtr qckjbzb取控件句柄_坐标(Point 坐标);

		[DllImport("User32.dll", EntryPoint = "GetWindowThreadProcessId")]
		public static extern int hqckgl获取窗口关联(int 句柄, out int 进程ID);
		//查询对应的进程ID, 输入 窗口 句柄

		private System.ComponentModel.IContainer components = null;

		public Form1()
		{
			InitializeComponent();
		}
		//取鼠标当前位置, 返回的是 屏幕坐标

		public static Point qsbwz取鼠标位置_屏幕()
		{
			return Control.MousePosition;
		}
		//取窗口句柄返回进程PID

		public static int qckpid取窗口PID(IntPtr 窗口句柄)
		{
			int id;
			// The return value (thread id) is discarded; only the out process id is used.
			hqckgl获取窗口关联((int)窗口句柄, out id);

			return id;
		}

		//取进程主路径

		public static string qjclj1取进程路径(int pid)
		{
			// GetProcessById throws for an id with no running process, so the null check never
			// returns the empty string in that case.
			Process p = Process.GetProcessById(pid);

			if (p != null)

			{
				return p.MainModule.FileName.ToString();
			}
			return "";
		}
		//程序主窗口 载入 事件

		private void Form1_Load(object sender, EventArgs e)
		{
			try
			{
				IntPtr hd;
				hd = qckjbzb取控件句柄_坐标(qsbwz取鼠标位置_屏幕()); //取鼠标下窗口的句柄

				if (hd != IntPtr.Zero)				//这一步是对 取出 的 句柄 做个检测
				{
					int pid = qckpid取窗口PID(hd); //取进程编号
					string 进程路径 = qjclj1取进程路径(pid);  //这个变量 取 PID 的进程路径
					ProcessStartInfo 启动信息 = new ProcessStartInfo("Explorer.exe");
					// The path is wrapped in quotes so a path containing spaces reaches Explorer
					// as one argument; /select makes Explorer open the folder with that file
					// highlighted.
					启动信息.Arguments = "/e,/select,\"" + 进程路径 + "\"";
					//打开 进程PID所指的 路径
					Process.Start(启动信息);
					// The form closes only after a handle was found; if the pointer is over no
					// window the form stays open, and if any call throws, its message is shown
					// and the form stays open.
					this.Close();

				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(284, 262);
			this.Name = "Form1";
			this.Text = "Form1";
			this.Load += new EventHandler(this.Form1_Load);
			this.ResumeLayout(false);
		}
	}
}

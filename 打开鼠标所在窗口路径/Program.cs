/*
 * Runs Form1 on an STA message loop until that form closes.
 */
using System;
using System.Windows.Forms;

namespace 打开鼠标所在窗口路径
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}
	}
}

/*
 * Declares the Form1 window; its constructor does nothing.
 */
using System;
using System.Windows.Forms;

namespace wallstat1
{
	public partial class Form1 : Form
	{
		public Form1()
		{
		}
	}
}

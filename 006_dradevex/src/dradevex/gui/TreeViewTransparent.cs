/*
 * Tree view whose OnPaint fills the background buffer through DrawHelper.bgFromObject, so nodes
 * appear over that background instead of white.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace dradevex.gui
{
	[DefaultEvent("AfterSelect")]
	[Designer("System.Windows.Forms.Design.TreeViewDesigner, System.Design, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[DefaultProperty("Nodes")]
	public class TreeViewTransparent : TreeViewWithPaint
	{
		/// <summary>
		/// Because base.OnPaint is not called, Paint event subscribers are not raised.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			DrawHelper.bgFromObject(this,e.Graphics);
		}

		public TreeViewTransparent()
		{
		}
	}
}

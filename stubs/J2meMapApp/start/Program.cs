/*
 * Stands in for the window of the J2ME map application that hosts TrackStatisticControl (that
 * application isn't here): the control, a button that loads a track file and a slider that moves
 * the current position along the track. Start: MapApp.exe [track file].
 */
using System;
using System.Windows.Forms;
using TileViewTest;
using zaltalin.track.Gui;

static class Program
{
	[STAThread]
	static void Main(string[] args)
	{
		MapView view = (MapView)pelvabex.apps.common.Application.getInstance().getMap();
		Form form = new Form { Text = "Karten-App (Stand-in)", Width = 420, Height = 640 };
		TrackBar position = new TrackBar { Dock = DockStyle.Bottom, Maximum = 0, TickStyle = TickStyle.None };
		Button load = new Button { Dock = DockStyle.Bottom, Text = "Track laden..." };
		TrackStatisticControl control = new TrackStatisticControl { Dock = DockStyle.Fill };
		Action<string> loadTrack = file =>
		{
			view.loadTrack(file);
			position.Value = 0;
			position.Maximum = Math.Max(0, view.getTrackPointCount() - 1);
			view.setLocation(view.getTrackPointCount() > 0 ? view.getTrackPoint(0) : null);
			control.trackChangedAsync();
		};
		load.Click += (s, e) =>
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
				if (dlg.ShowDialog(form) == DialogResult.OK) loadTrack(dlg.FileName);
		};
		position.Scroll += (s, e) => view.setLocation(view.getTrackPoint(position.Value));
		form.Controls.Add(control);
		form.Controls.Add(load);
		form.Controls.Add(position);
		if (args.Length > 0) loadTrack(args[0]);
		Application.Run(form);
	}
}

/*
 * Serializable settings record with no behavior: a duration split into hours, minutes and seconds,
 * an action name, colors and font, and a floating window's position, opacity and topmost flag.
 */
using System;
using System.Drawing;

namespace Cute_Timer.Code.Mode
{
	/// <summary>
	/// The attribute lets runtime serializers persist every auto-property's backing field.
	/// </summary>
	[Serializable]
	public class ShutdownPCDataType
	{
		public int Hours { get; set; }

		public int Minutes { get; set; }

		public int Seconds { get; set; }

		public string ActionType { get; set; }

		public SelectStyleType SelectType { get; set; }

		public Color PanelColor { get; set; }

		public Color FontColor { get; set; }

		public string Fontfamily { get; set; }

		public double FloatWinLeft { get; set; }

		public double FloatWinTop { get; set; }

		public double FloatWinOpacity { get; set; }

		public bool StayOnTop { get; set; }
	}
}

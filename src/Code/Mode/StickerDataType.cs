/*
 * Serializable settings record with no behavior for one sticker: its name, displayed text, file
 * name, style choice and style name, background color, and a floating window's position, size,
 * opacity, closed flag and topmost flag.
 */
using System;
using System.Drawing;

namespace Cute_Timer.Code.Mode
{
	[Serializable]
	public class StickerDataType
	{
		public string Name { get; set; }

		public string DisplayText { get; set; }

		public string FileName { get; set; }

		public SelectStickerStyleType SelectType { get; set; }

		public Color BackgroundColor { get; set; }

		public string StyleName { get; set; }

		public double FloatWinLeft { get; set; }

		public double FloatWinTop { get; set; }

		public double FloatWinWidth { get; set; }

		public double FloatWinHeight { get; set; }

		public double FloatWinOpacity { get; set; }

		public bool CloseFloatWin { get; set; }

		public bool StayOnTop { get; set; }
	}
}

/*
 * Ribbon view that hands its XAML-built ribbon to the base class and toggles whether it stops
 * mouse events.
 */
using System.Windows;
using System.Windows.Controls;
using Infusion.Silverlight.Controls.Ribbon;
using TransitionCommon;

namespace WordTransitionHelper
{
	public partial class Word2010Ribbon : OfficeRibbonBase
	{
		public Word2010Ribbon()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which creates RibbonCtrl; SetMode uses this
			// assignment.
			RibbonControl = RibbonCtrl;
		}

		public void SetMode(bool mode)
		{
			RibbonControl.StopMouseEvents = mode;
		}
	}
}

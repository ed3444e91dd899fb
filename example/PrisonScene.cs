using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// Jail for unpaid taxes: the bars slide shut, then the menu shows the dues and the ways out.
		public static void Prison()
		{
			Services();
			var p = Add<global::Prison>(Obj("Prison"));
			p.light = Add<Light>(Obj("Light"));
			p.Bars = Add<Rigidbody>(Obj("Bars"));
			p.Menu = Obj("PrisonMenu", null, null, false);
			var m = p.Menu.transform;
			p.Status = Text("StatusText", m);
			Button("PayFines", m, p.PayFines);
			Button("DoTime", m, p.DoTime);
			p.EscapeButton = Button("Escape", m, p.Escape);
			Text("EscapeText", p.EscapeButton.transform, "Escape");
			p.GetOutOfJailFreeButton = Button("GetOutOfJailFree", m, p.UseGetOutOfJailCard);
			p.GetOutOfJailFreeButton.interactable = false;
			Button("ToMenu", m, p.ToMenu);
		}
	}
}

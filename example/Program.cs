using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.think.messages;

// Plays the merge screen as a player would. Engine.run lets the frames pass that Unity would run,
// and SendMessage makes the calls that NGUI's buttons would make.
GeneralStarSynthesisViewer viewer = MergeScene.open(
	new List<StarBagResponse> { MergeScene.star(1, 1, 6, 20), MergeScene.star(2, 5, 2, 10) },
	new List<BagResponse> { MergeScene.charm(301, 4, 1, 20), MergeScene.charm(302, 4, 2, 20), MergeScene.charm(401, 5, 1, 0) });
GeneralStarSynthesisInfo info = viewer.synthesisInfo;
Engine.run(0.5f);
show("Opened the merge screen");
viewer.starPack.items[0].gameObject.SendMessage("OnClick");
Engine.run(0.5f);
show("Picked badge 1");
info.gameObject.SendMessage("OnItemOperation", 2);
show("Turned luck on");
info.gameObject.SendMessage("OnSynthesis");
Engine.run(1.5f);
show("Merged");
viewer.starPack.items[1].gameObject.SendMessage("OnClick");
Engine.run(0.5f);
info.gameObject.SendMessage("OnSynthesis");
show("Picked badge 2 and merged");
viewer.gameObject.SendMessage("OnSynthesisOperation", 1);
Console.WriteLine("Went back; merge screen open: " + (SceneManager.Instance.getScene<GeneralStarSynthesisViewer>() != null));

void show(string step)
{
	Console.WriteLine(step + ":");
	Console.WriteLine("  badges: " + string.Join(", ", viewer.starPack.items.Select(i => "#" + i.Response.Star_id + " level " + i.Response.StarDetail.Star_lvl + " x" + i.Response.Nums)));
	Console.WriteLine("  slots: " + string.Join(" ", info.spriteStarIcons.Where(s => s.gameObject.activeSelf).Select(s => s.spriteName)) + "; next level: " + (info.spriteSpecialIcon.gameObject.activeSelf ? info.spriteSpecialIcon.spriteName : "-"));
	Console.WriteLine("  chance: " + info.labelprobabilitySpecial.text + "; luck " + info.spriteSynthesisOperation[1].spriteName);
	Console.WriteLine("  " + info.labelNameLucky.text + " x" + info.labelNumLucky.text + ", " + info.labelNameProtection.text + " x" + info.labelNumProtection.text + (info.spriteProtectionIcon.color.Equals(Color.white) ? "" : " (grey)"));
	Console.WriteLine("  tips: " + string.Join(" / ", SceneManager.Instance.tips));
}

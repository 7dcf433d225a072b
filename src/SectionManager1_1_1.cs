/*
 * Section that marks itself ready to advance at start and raises the LevelFinished event when
 * asked to activate its next section.
 */
using UnityEngine;
using Doozy.Engine;
public class SectionManager1_1_1 : Section
{
   protected override void StartCall()
   {
      activateNewSection = true;
   }

   public override void ActivateNewSection()
   {
      GameEventMessage.SendEvent("LevelFinished");
   }

   protected override void onSettingsChange()
   {
      
   }
}

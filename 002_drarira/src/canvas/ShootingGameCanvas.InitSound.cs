/*
 * Sets up the sound manager with a name built from the current stage.
 */
namespace drarira.canvas
{
    public partial class ShootingGameCanvas : GameCanvas
    {
        public override void initSound()
        {
            // With stage equal to 3, the name passed is "Stage3".
            drarira.sound.SoundManager.init("Stage" + drarira.shooting_info.ShootingInfo.stage);
        }
    }
}

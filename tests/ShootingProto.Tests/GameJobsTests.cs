using drarira.canvas;
using drarira.manager;
using drarira.shooting_info;
using Xunit;

namespace ShootingProto.Tests
{
    [Collection("game")]
    public class GameJobsTests
    {
        readonly GameHarness h;
        public GameJobsTests(GameHarness h) { this.h = h; }

        [Fact]
        public void StartLoadsAndShowsTheTitle()
        {
            h.WaitCanvas<TitleGameCanvas>();
            Assert.False(GameManager.useBloomFlag);
            Assert.True(ShootingInfo.saveInfo.windowMode);
        }
    }
}

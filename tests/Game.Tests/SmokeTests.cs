using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class SmokeTests
    {
        private readonly GameFixture fixture;

        public SmokeTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void Boots()
        {
            fixture.RunFor(500);
        }
    }
}

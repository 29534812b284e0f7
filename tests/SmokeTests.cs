using Xunit;

namespace ralnoVan.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void ProgramNameAndVersion()
        {
            Assert.Equal("1.00", ralnoVan.Program.Version);
        }
    }
}

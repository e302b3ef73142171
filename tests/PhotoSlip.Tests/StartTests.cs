using Xunit;

namespace PhotoSlip.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheRegistrationWindowWithItsCaptions()
        {
            App.Start();
            Assert.True(App.StartedUnregistered);
            Assert.Contains("Register", App.StartCaptions);
            Assert.Contains("Free Trial", App.StartCaptions);
            Assert.Contains("Buy Now", App.StartCaptions);
        }
    }
}

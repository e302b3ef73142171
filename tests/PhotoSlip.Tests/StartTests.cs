/*
 * Checks what App.Start leaves behind. The start window opens unregistered and shows its three
 * buttons. The template groups, the templates and the transitions are loaded into Fun's lists.
 */
using System.Linq;
using System.Runtime.InteropServices;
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

        [Fact]
        public void StartLoadsTheTemplateGroupsTemplatesAndTransitions()
        {
            App.Start();
            Assert.Equal(new[] { "Classic", "3D", "Custom" }, Fun.TemplateRList.Select(group => group.templetTypeName));
            Assert.Equal(new[] { 0, 1, 2 }, Fun.TemplateRList.Select(group => group.sortId));
            // Each template entry is an unmanaged pointer, read back as a Fun.CustomInfor
            // structure.
            Fun.CustomInfor[] templates = Fun.CustomDictList.Select(entry => (Fun.CustomInfor)Marshal.PtrToStructure(entry, typeof(Fun.CustomInfor))).ToArray();
            Assert.Equal(new[] { "Framed", "Simple", "Wall" }, templates.Select(t => t.CustomName).OrderBy(n => n));
            Fun.CustomInfor simple = templates.Single(t => t.CustomName == "Simple");
            // The colour is masked with 0xFFFFFF to compare only red, green and blue, ignoring
            // alpha.
            Assert.Equal(new[] { 600, 450, 0x336699 }, new[] { simple.UsetInfor.module_Width, simple.UsetInfor.module_Height, simple.UsetInfor.bgColor.ToArgb() & 0xFFFFFF });
            Assert.Equal(1, simple.CustomType);
            // Only Wall is marked as a 3D template.
            Assert.Equal(new[] { "Wall" }, templates.Where(t => t.DDD).Select(t => t.CustomName));
            Assert.Equal(new[] { "Fade", "Slide", "Zoom" }, Fun.TranDictList.Keys.OrderBy(k => k));
        }
    }
}

/*
 * Checks that ImageExtension maps its three icon keys, in order, to image indexes 0, 1 and 2, and
 * that its image list holds one image for each key.
 */
using System.Collections.Generic;
using Xunit;

namespace Quest.Toad.ToadServerDiscovery.Tests
{
    public class ImageExtensionTests
    {
        [Fact]
        public void EachIconKeyIndexesAnImageInTheStatedOrder()
        {
            ImageExtension extension = new ImageExtension();
            Dictionary<string, int> keys = (Dictionary<string, int>)extension.GetIconsType();
            Assert.Equal(new[] { "ServerDiscovery", "NewProject", "EditProject" }, keys.Keys);
            Assert.Equal(new[] { 0, 1, 2 }, keys.Values);
            Assert.Equal(keys.Count, extension.GetImageList().Images.Count);
        }
    }
}

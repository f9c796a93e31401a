/*
 * Supplies the host with three icons and a name-to-index map into the same image list. The numbers
 * in GetIconsType must match the order of the Add calls in GetImageList; for example, "NewProject"
 * at 1 selects the second image added.
 */
namespace Quest.Toad.ToadServerDiscovery
{
using System.Windows.Forms;
using System.Collections.Generic;

using Quest.Toad.Settings;
using Quest.Toad.Plugin;
using Quest.Toad.Controls;
using Quest.ServerDiscovery.UI.Properties;

public sealed class ImageExtension : IAssemblyExtension
{
	public object GetIconsType()
    {
        Dictionary<string, int> iconsDictionary = new Dictionary<string, int>();

        iconsDictionary.Add("ServerDiscovery", 0);

        iconsDictionary.Add("NewProject", 1);
        iconsDictionary.Add("EditProject", 2);

        return iconsDictionary;
    }

	public ImageList GetImageList()
	{
		ImageList iconsList = new ImageList();
		iconsList.ColorDepth = ColorDepth.Depth32Bit;

        iconsList.Images.Add(Resources.ServerDiscovery);

        iconsList.Images.Add(Resources.NewProject);
        iconsList.Images.Add(Resources.EditProject);

        return iconsList;
	}
}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PhotoSlip.CustContrls.WebListView
{
    /// <summary>
    /// The template gallery: a container of WebItem tiles, as FileListView is of FileItem.
    /// </summary>
    public class WebListView : UserControl
    {
        public delegate void ChooseItemDel(object StencilObj);

        public delegate void SteupItemDel(object sender, object StencilObj);

        /// <summary>
        /// Raised with the tile's StencilObj when a tile is selected by a click, by its setup
        /// button or by SelectItem.
        /// </summary>
        public event ChooseItemDel ChooseItem;

        /// <summary>
        /// Raised with the tile and its StencilObj by the tile's setup button, after the tile is
        /// selected.
        /// </summary>
        public event SteupItemDel SteupItem;

        public Image SelBackImage { get; set; }
        public Bitmap SteupNornal { get; set; }
        public Bitmap SteupUp { get; set; }
        public Bitmap SteupDown { get; set; }
        public Bitmap SteupDisabled { get; set; }
        public Bitmap DelNornal { get; set; }
        public Bitmap DelUp { get; set; }
        public Bitmap DelDown { get; set; }
        public Bitmap DelDisabled { get; set; }

        private List<WebItem> ItemList = new List<WebItem>();
        private WebItem SelWebItem;
        private ArrayList ArrList = new ArrayList();

        /// <summary>
        /// WebItem draws the template picture at (8, 7, 210, 172); the title goes below it.
        /// </summary>
        private Size itemSize = new Size(226, 206);
        private Rectangle titleRect = new Rectangle(8, 184, 210, 16);
        private int paddingAll = 2;

        public WebListView()
        {
            AutoScroll = true;
            DoubleBuffered = true;
        }

        /// <summary>
        /// Adds a tile in the next cell; as many tiles go in a row as the width holds. Every tile
        /// hides its player panel, as nothing plays a template preview in it.
        /// </summary>
        public void AddItem(object StencilObj, string Title, Bitmap TemplateImage)
        {
            // WebItem reads only item 2, the title area.
            ArrList.Clear();
            ArrList.Add(Rectangle.Empty);
            ArrList.Add(Rectangle.Empty);
            ArrList.Add(titleRect);
            WebItem webItem = new WebItem(StencilObj, ArrList, itemSize, null, SelBackImage);
            webItem.Size = itemSize;
            webItem.Title = Title;
            if (TemplateImage != null)
            {
                webItem.TemplateImage = TemplateImage;
            }
            webItem.ShowWebBro = false;
            int hNum = Math.Max(1, (Width - paddingAll) / (itemSize.Width + paddingAll));
            webItem.Top = ItemList.Count / hNum * (itemSize.Height + paddingAll) + paddingAll - VerticalScroll.Value;
            webItem.Left = ItemList.Count % hNum * (itemSize.Width + paddingAll) + paddingAll;
            webItem.MouseDown += new MouseEventHandler(webItem_MouseDown);
            webItem.SteupItem += new WebItem.SteupItemDel(webItem_SteupItem);
            webItem.RefishAll += new WebItem.RefishAllDel(webItem_RefishAll);
            webItem.Parent = this;
            ItemList.Add(webItem);
        }

        /// <summary>
        /// Selects the tile whose StencilObj equals the given one and raises ChooseItem. With no
        /// match nothing changes.
        /// </summary>
        public void SelectItem(object StencilObj)
        {
            foreach (WebItem item in ItemList)
            {
                if (item.StencilObj.Equals(StencilObj))
                {
                    if (SelWebItem != null)
                    {
                        SelWebItem.IsSelected = false;
                        SelWebItem.Invalidate();
                    }
                    item.IsSelected = true;
                    item.Invalidate();
                    SelWebItem = item;
                    if (ChooseItem != null)
                    {
                        ChooseItem(item.StencilObj);
                    }
                    break;
                }
            }
        }

        private void webItem_MouseDown(object sender, MouseEventArgs e)
        {
            SelectItem(((WebItem)sender).StencilObj);
        }

        private void webItem_SteupItem(object sender)
        {
            WebItem item = (WebItem)sender;
            SelectItem(item.StencilObj);
            if (SteupItem != null)
            {
                SteupItem(sender, item.StencilObj);
            }
        }

        /// <summary>
        /// A tile the mouse enters clears the hover state of every tile first; it then sets its
        /// own again.
        /// </summary>
        private void webItem_RefishAll(object sender)
        {
            foreach (WebItem item in ItemList)
            {
                item.IsEnter = false;
                item.SetSteupShow(false);
                item.Invalidate();
            }
        }
    }
}

/*
 * Groups up to four NewButton/Panel pairs into a tab-like selector. AddItem registers a pair and
 * tags the button with its index. A click turns that tag into SelectIndex, which hides the old
 * panel and shows the new one when Haspan is set, then raises OnChange. Items must be added before
 * SelectIndex is set, since every index check uses the current count.
 */
using System;
using PhotoSlip.CustContrls;
using System.Drawing;
using System.Windows.Forms;

namespace PhotoSlip.Public
{
    class TabBtnObject
    {
        public bool Haspan;//是否要显示panel；
        public int Count
        {
            get
            {
                return FCount;
            }
        }
        public int SelectIndex
        {
            get
            {
                return FSelectIndex;
            }
            set
            {
                SetSelectIndex(value);
            }
        }

        /// <summary>
        /// Out-of-range or unchanged values are ignored without error. With three items, a value of
        /// 3 does nothing. Changing from 0 to 2 hides panel 0 and sends it back, shows panel 2 and
        /// brings it to the front, then fires OnChange. The first selection hides nothing, because
        /// the index starts at -1.
        /// </summary>
        void SetSelectIndex(int Value)
        {
            if (checkindex(Value))
            {
                if (FSelectIndex != Value)
                {
                    if (checkindex(FSelectIndex))
                    {
                        showTabPro(FSelectIndex, false);
                    }
                    FSelectIndex = Value;
                    showTabPro(FSelectIndex, true);

                    if (ar != null)
                    {
                        ar(this);
                    }
                }

            }
        }
        int FSelectIndex;
        bool CanClik;
        public TabBtnObject()
        {
            IsStep=false;
            Haspan = false;
            FSelectIndex = -1;
            CanClik = true;
        }

        /// <summary>
        /// Does nothing unless Haspan is true, and skips slots whose panel is null.
        /// </summary>
        void showTabPro(int selTag, bool ShowTag)
        {
            if (checkindex(selTag))
            {
                if (Haspan)
                {
                    if (PanArrs[selTag] != null)
                    {
                        PanArrs[selTag].Visible = ShowTag;
                        if (ShowTag)
                        {
                            PanArrs[selTag].BringToFront();
                        }
                        else
                        {
                            PanArrs[selTag].SendToBack();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Valid indices run from 0 to FCount-1, so no index is valid before the first AddItem.
        /// </summary>
        bool checkindex(int Value)
        {
            return Value > -1 && Value < FCount;
        }
        struct RNumPictuer
        {
            public Bitmap PicNormal;
            public Bitmap PicMouseOn;
            public Bitmap PicMousedown;
            public Bitmap PicDisabled;
        }
        RNumPictuer OldPics;
        RNumPictuer OldPicsB;
        RNumPictuer OldPicsC;
        public delegate void OnChangeDel(object sender);
        public event OnChangeDel OnChange
        {
            add
            {
                ar += value;
            }
            remove
            {
                ar -= value;
            }
        }

        OnChangeDel ar;
        int FCount;
        private NewButton[] BtnArrs = new NewButton[4];
        private Panel[] PanArrs = new Panel[4];
        /// <summary>
        /// The struct is copied when passed in, but its Bitmap fields are references, so the shared
        /// bitmaps are disposed. The fields are not set to null afterwards.
        /// </summary>
        void DisNumPic(RNumPictuer SelNumPicture)
        {
            if (SelNumPicture.PicNormal != null)
            {
                SelNumPicture.PicNormal.Dispose();
            }
            if (SelNumPicture.PicMouseOn != null)
            {
                SelNumPicture.PicMouseOn.Dispose();
            }
            if (SelNumPicture.PicMousedown != null)
            {
                SelNumPicture.PicMousedown.Dispose();
            }
            if (SelNumPicture.PicDisabled != null)
            {
                SelNumPicture.PicDisabled.Dispose();
            }
        }
        /// <summary>
        /// The first call puts the pair in slot 0 and sets the button's Tag to 0. The arrays hold
        /// four items, so a fifth call throws IndexOutOfRangeException after FCount has already
        /// become 5.
        /// </summary>
        public void AddItem(NewButton AddBtn, Panel AddPan)
        {
            FCount++;
            BtnArrs[FCount - 1] = AddBtn;
            BtnArrs[FCount - 1].Tag = FCount - 1;
            BtnArrs[FCount - 1].Click += new EventHandler(BtnOnclick);
            PanArrs[FCount - 1] = AddPan;
        }

        /// <summary>
        /// A click is ignored when clicking is disabled, when its button is already selected, or
        /// while IsListNul is true.
        /// </summary>
        void BtnOnclick(object sender, EventArgs e)
        {
            if (CanClik)
            {
                int TempIndex;
                NewButton ClickBtn = (NewButton)sender;
                TempIndex = Convert.ToInt32(ClickBtn.Tag);
                if (TempIndex != FSelectIndex)
                {
                    if (!IsListNul)
                    {
                        SelectIndex = TempIndex;
                    
                    }
                }
            }
        }
        /// <summary>
        /// The finalizer disposes only the bitmaps held in OldPics.
        /// </summary>
        ~TabBtnObject()
        {

            DisNumPic(OldPics);
        }

        public bool IsStep { get; set; }

        bool islistnul;
        public bool IsListNul
        {
            get
            {
                return islistnul;
            }
            set
            {
                islistnul = value;
            }
        }

        internal void SetBtnStart()
        {
           
        }
    }
}

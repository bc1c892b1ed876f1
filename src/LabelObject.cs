using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LannoVel
{
    /// <summary>
    /// One object on a label (barcode, text, line, rectangle, image or RFID part). Every public
    /// field belongs to its saved form (the label file holds a List of these as JSON); the screen
    /// bounds set by the paint code are not saved.
    /// </summary>
    [Serializable]
    public class LabelObject
    {
        // identity
        public int id;
        public string ObjectName = "";
        public bool enable;
        public int objectclass; // 1 line, 2 rectangle
        public bool transparent;
        public bool disallowprint;
        public bool disallowdrag;
        public List<int> groupidlist = new List<int>();
        public string Specifiedprintername = "";
        public string Specifiedprinterport = "";

        // variables
        public List<CommonClass.Variable> Variables;
        public string datachild_IDs = "";
        public bool processasciicontrolchar;

        // geometry (millimetres)
        public float Xposition;
        public float Yposition;
        public float startXposition;
        public float startYposition;
        public float endXposition;
        public float endYposition;
        public int direction;

        // screen state of lines and rectangles (panel pixels)
        public Point StartPoint;
        public Point EndPoint;
        public int LineWidth;
        public int CornerRadius;
        public DashStyle LineStyle;

        // line / rectangle
        public int lineclass; // 1 horizontal, 2 vertical, 3 free
        public float lineWidth;
        public int lineDashStyle;
        public bool fillRectangle;
        public int rectangleclass; // 0 square corners, 1 rounded, else ellipse
        public float cornerRadius;
        public string imagename = "";

        // barcode
        public string barcodekind = "";
        public float barcodeheight;
        public float barcodescale;
        public int code39widthratio;
        public bool code39startchar;
        public bool code39checknum;
        public int barcodealign;
        public int baradjustvalue;
        public int textposition;
        public int textalign;
        public float textoffset;
        public float guardlineheight;
        public int errorcorrection;
        public int qrversion;
        public int charencoding;
        public int datamatrixShape;
        public int pdf417_rows;
        public int pdf417_columns;
        public int pdf417_rows_auto;
        public int pdf417_columns_auto;
        public bool textusetemplate;
        public string texttemplate = "";
        public float barcodeWidth;
        public float barcodetextWidth;

        // text
        public string textfont = "";
        public float fontsize;
        public int fontstyle; // 0 regular, 1 bold, 2 italic, 3 bold italic, 4 underline
        public bool blackbackground;
        public float chargap;
        public float linegap;
        public int linegapindex;
        public float charHZoom;
        public int texttype; // 0 plain, 1 wrapped, 2 circular
        public int texttextalign;
        public int texttextvalign;
        public float textwidth;
        public int textwidthbeyound;
        public int textmaxline;
        public float circularradius;
        public int textradian;
        public int textstartangle;
        public int rewindingdirection;
        public int literaldirection;
        public bool textoutline;
        public int textoutline_lineWidth;
        public int textoutline_lineStyle;

        // image
        public string imagefilepath = "";
        public byte[] imagedata;
        public bool imagefixedsize;
        public float imagefixedwidth;
        public float imagefixedheight;
        public bool aspectRatio;
        public float scale;
        public float hscale;
        public float vscale;
        public int imagekind;
        public int BWvalue;

        // RFID
        public int RFIDEncodertype;
        public int RFIDDatablock;
        public int RFIDDatatype;
        public int DataAlignment;
        public int RFIDTextencoding;
        public bool Datalengthdoublewords;
        public int RFIDerrortimes;
        public int HFstartblock;
        public int HFmodulepower;
        public bool HFlocklabel;
        public int HFlabeltype;
        public bool HFreadverifylabel;
        public bool ReadIDOnly;
        public int ReadIDOnly_type;
        public int ReadIDStringSplit;
        public int ReadIDProcess;
        public int ReadIDTimeout;
        public bool ReadIDOnly_failuePrint;
        public bool ReadIDRepeatedlyReport;
        public bool ReadIDSave2File;
        public string ReadIDSave2File_path = "";
        public string ReadIDSave2FileFormat = "";
        public bool ReadIDPost2URL;
        public string ReadIDPost2URL_URL = "";
        public bool UhfEPCCheck;
        public int UhfEPCCheckModulePower;
        public int RFIDepccontrol;
        public int RFIDusercontrol;
        public int RFIDtidcontrol;
        public int RFIDaccesspwdcontrol;
        public int RFIDkillpwdcontrol;
        public int RFIDuser0control;
        public int RFIDsecuritycontrol;
        public string RFIDaccessnewpwd = "";
        public string RFIDaccessoldpwd = "";
        public string RFIDkillpwd = "";
        public bool usekillpwd;
        public bool accesspwdfromdatabase;
        public int accesspwdfield;
        public bool oldpwdfromdatabase;
        public int oldpwdfield;
        public bool killpwdfromdatabase;
        public int killpwdfield;
        public string RFIDgjbreadpwd = "";
        public bool RFIDgjbresetreadpwd;
        public string RFIDgjbnewwritepwd = "";
        public string RFIDgjboldwritepwd = "";
        public bool RFIDgjbepcencode;
        public bool RFIDgjbuserencode;
        public int Controlarea15693;
        public string Controlvalue15693 = "";
        public bool Encrypt14443A;
        public int Sector14443A;
        public int KEYAB14443A;
        public bool Encrypt14443AControl;
        public string Encrypt14443AControlvalue = "";
        public string KEYAnewpwd = "";
        public string KEYAoldpwd = "";
        public string KEYBnewpwd = "";
        public string KEYBoldpwd = "";

        // Colours. Each is saved twice: as the colour and as its ARGB value, from which the
        // loader rebuilds a colour that came back empty.
        private Color foreColor;
        private Color backColor;
        private Color lineColor_;
        private Color textColor_;
        private Color barcodeColor_;
        private Color textoutlineColor_;
        public int ForeColorArgb;
        public int BackColorArgb;
        public int lineColorArgb;
        public int textcolorArgb;
        public int barcodecolorArgb;
        public int textoutline_lineColorArgb;

        public Color ForeColor { get { return foreColor; } set { foreColor = value; ForeColorArgb = value.ToArgb(); } }
        public Color BackColor { get { return backColor; } set { backColor = value; BackColorArgb = value.ToArgb(); } }
        public Color lineColor { get { return lineColor_; } set { lineColor_ = value; lineColorArgb = value.ToArgb(); } }
        public Color textcolor { get { return textColor_; } set { textColor_ = value; textcolorArgb = value.ToArgb(); } }
        public Color barcodecolor { get { return barcodeColor_; } set { barcodeColor_ = value; barcodecolorArgb = value.ToArgb(); } }
        public Color textoutline_lineColor { get { return textoutlineColor_; } set { textoutlineColor_ = value; textoutline_lineColorArgb = value.ToArgb(); } }

        // Screen bounds of a drawn object (panel pixels), set by the paint code; not saved.
        [NonSerialized]
        private Rectangle bound;

        // Half the side of a resize handle, and the distance a click may be off a line, in pixels.
        private const int HandleSize = 4;

        public LabelObject()
        {
            Variables = new List<CommonClass.Variable>();
        }

        /// <summary>A line (or, with objectclass 2, a rectangle) between two panel points.</summary>
        public LabelObject(Point start, Point end) : this()
        {
            StartPoint = start;
            EndPoint = end;
            objectclass = 1;
            lineclass = 3;
        }

        /// <summary>Deep copy: the copy shares no list or array with this object.</summary>
        public LabelObject Clone()
        {
            LabelObject copy = (LabelObject)MemberwiseClone();
            copy.Variables = Variables == null ? null : new List<CommonClass.Variable>(Variables);
            copy.groupidlist = groupidlist == null ? null : new List<int>(groupidlist);
            copy.imagedata = imagedata == null ? null : (byte[])imagedata.Clone();
            return copy;
        }

        private bool IsLineOrRectangle
        {
            get { return objectclass == 1 || objectclass == 2; }
        }

        /// <summary>
        /// The object's box on the panel: lines and rectangles span their two points, other
        /// objects keep what the paint code drew (already turned by their direction). The box
        /// never has a negative width or height.
        /// </summary>
        public Rectangle GetBound()
        {
            if (IsLineOrRectangle)
            {
                return Rectangle.FromLTRB(Math.Min(StartPoint.X, EndPoint.X), Math.Min(StartPoint.Y, EndPoint.Y),
                    Math.Max(StartPoint.X, EndPoint.X), Math.Max(StartPoint.Y, EndPoint.Y));
            }
            return Rectangle.FromLTRB(Math.Min(bound.Left, bound.Right), Math.Min(bound.Top, bound.Bottom),
                Math.Max(bound.Left, bound.Right), Math.Max(bound.Top, bound.Bottom));
        }

        public void SetBound(Rectangle rect)
        {
            bound = rect;
        }

        /// <summary>Moves the end a line handle holds: 1 the start point, 2 the end point.</summary>
        public void SetLinePoint(int point, Point p)
        {
            if (point == 1)
            {
                StartPoint = p;
            }
            else if (point == 2)
            {
                EndPoint = p;
            }
        }

        /// <summary>
        /// The resize handles: a line has its two ends (1 start, 2 end); any other object the
        /// corners 1 top-left, 2 top-right, 3 bottom-right, 4 bottom-left and the edge middles
        /// 5 top, 6 right, 7 bottom, 8 left.
        /// </summary>
        private Point[] GetHandles(Rectangle r)
        {
            if (objectclass == 1)
            {
                return new Point[] { StartPoint, EndPoint };
            }
            int midX = r.Left + r.Width / 2;
            int midY = r.Top + r.Height / 2;
            return new Point[]
            {
                new Point(r.Left, r.Top), new Point(r.Right, r.Top), new Point(r.Right, r.Bottom), new Point(r.Left, r.Bottom),
                new Point(midX, r.Top), new Point(r.Right, midY), new Point(midX, r.Bottom), new Point(r.Left, midY)
            };
        }

        private bool HasBound
        {
            get { return IsLineOrRectangle || bound.Width != 0 || bound.Height != 0; }
        }

        /// <summary>The handle (numbered as in GetHandles) under the point, or 0.</summary>
        public int NearPoint(int x, int y)
        {
            if (!HasBound)
            {
                return 0;
            }
            Point[] handles = GetHandles(GetBound());
            for (int i = 0; i < handles.Length; i++)
            {
                if (Math.Abs(handles[i].X - x) <= HandleSize && Math.Abs(handles[i].Y - y) <= HandleSize)
                {
                    return i + 1;
                }
            }
            return 0;
        }

        /// <summary>Whether the point is on the object or on one of its handles.</summary>
        public bool Near(int x, int y)
        {
            if (!HasBound)
            {
                return false;
            }
            if (NearPoint(x, y) != 0)
            {
                return true;
            }
            if (objectclass == 1)
            {
                float tolerance = Math.Max(LineWidth / 2f, HandleSize);
                return DistanceToSegment(x, y, StartPoint, EndPoint) <= tolerance;
            }
            return GetBound().Contains(x, y);
        }

        private static float DistanceToSegment(int x, int y, Point a, Point b)
        {
            float dx = b.X - a.X;
            float dy = b.Y - a.Y;
            float length2 = dx * dx + dy * dy;
            float t = length2 == 0 ? 0 : ((x - a.X) * dx + (y - a.Y) * dy) / length2;
            t = Math.Max(0, Math.Min(1, t));
            float px = a.X + t * dx - x;
            float py = a.Y + t * dy - y;
            return (float)Math.Sqrt(px * px + py * py);
        }

        /// <summary>Draws the selection frame and the resize handles.</summary>
        public void DrawBound(Graphics g, Rectangle rect)
        {
            if (objectclass != 1)
            {
                using (Pen pen = new Pen(Color.Blue, 1f))
                {
                    pen.DashStyle = DashStyle.Dot;
                    g.DrawRectangle(pen, rect);
                }
            }
            foreach (Point p in GetHandles(rect))
            {
                Rectangle handle = new Rectangle(p.X - HandleSize, p.Y - HandleSize, HandleSize * 2, HandleSize * 2);
                g.FillRectangle(Brushes.White, handle);
                g.DrawRectangle(Pens.Blue, handle);
            }
        }
    }
}

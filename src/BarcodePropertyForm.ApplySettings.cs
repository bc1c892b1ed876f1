/*
 * Checks the barcode dialog's inputs and, once every check passes, writes all settings back to the
 * edited barcode object and closes the dialog with DialogResult.Yes. The checks run in stages.
 * First comes an empty-data check, then a length and digit check for one kind. Last is a trial
 * encode of the preview text through BarcodeLib, a ZXing QR writer, HanXinEncoder, a native symbol
 * through zmcodeClass, or DataMatrix.net, picked by the selected kind's name. The trial output is
 * thrown away; any failure shows a message in the user's language and returns with the dialog
 * still open. After the checks, the variable list is cut down to the rows left in the list view,
 * shared variables are pushed into other label objects, and objects in the same group take over
 * colour and print flags.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;
using ZXing;
using ZXing.Rendering;
using DataMatrix.net;

namespace LannoVel
{
    /// <summary>
    /// 条形码符号属性对话框
    /// </summary>
    public partial class BarcodePropertyForm : Form
    {
        /// <summary>
        /// BarcodeObject is not written before the save section further down, so every early return
        /// in the checks leaves the edited object exactly as it was.
        /// </summary>
        private void ApplyBarcodeSettings(object sender, EventArgs e)
        {
            // Empty data is refused before any kind-specific work. Messages pick their language by
            // the LannoVelLanguage prefix: TW first, then CN, and English for anything else.
            if (valueTextBox.TextLength == 0)
            {
                if (CommonClass.LannoVelLanguage.StartsWith("TW"))
                {
                    MessageBox.Show("請輸入條碼数据!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("CN"))
                {
                    MessageBox.Show("请输入条码数据!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    MessageBox.Show("Please enter the barcode data!", "LannoVel", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                // Focus goes back to the value box so the user can type data straight away after
                // closing the message.
                valueTextBox.Focus();
                return;
            }
            // The kind named by table string 47034, which the switch below maps to BarcodeLib's
            // EAN13, gets an extra length and digit check before the trial encode. string.Compare
            // returns 0 only when both names are equal.
            if (string.Compare(barcodeTypeCombo.Text, LocalizedText.StringTable.GetString(47034)) == 0)
            {
                // The length and digit checks read the preview text, while focus goes back to the
                // value box. For example, an 11-character preview such as "12345678901" stops
                // here, and 12 or more characters go on to IsAllDigits.
                if (previewTextBox.TextLength < 12)
                {
                    if (CommonClass.LannoVelLanguage.StartsWith("TW"))
                    {
                        MessageBox.Show("您選擇了UPCA規格條碼,条码數据至少要輸入12個數字!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("CN"))
                    {
                        MessageBox.Show("您选择了UPCA规格条码,条码数据至少要输入12个数字!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        MessageBox.Show("You selected the UPCA specification barcode, the bar code data must enter at least 12 figures!", "LannoVel", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    valueTextBox.Focus();
                    return;
                }
                else if (!IsAllDigits(previewTextBox.Text))
                {
                    if (CommonClass.LannoVelLanguage.StartsWith("TW"))
                    {
                        MessageBox.Show("您選擇了UPCA規格條碼,条码數据不能包含除0到9以外的字符!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("CN"))
                    {
                        MessageBox.Show("您选择了UPCA规格条码,条码数据不能包含除0到9以外的字符!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        MessageBox.Show("You selected the UPCA specification barcode, bar code data can not contain characters other than 0 to 9 !", "LannoVel", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    valueTextBox.Focus();
                    return;
                }
            }

            // Only the 2-D types skip the BarcodeLib test; they are matched by the key checks
            // below (PDF417 and the last 2-D kind have no test). Every other name must map to a
            // BarcodeLib type in the switch.
            if (!IsMatrixKind(barcodeTypeCombo.Text))
            {
                // This instance only serves the trial encode below; nothing it produces is kept.
                BarcodeLib.Barcode b = new BarcodeLib.Barcode();

                // t stays UNSPECIFIED when no case matches, and that sends control to the else
                // branch that switches tabs instead of encoding.
                BarcodeLib.TYPE t = BarcodeLib.TYPE.UNSPECIFIED;
                // Each case compares the combo text with a localized table string. Cases are tried
                // in order and the first equal one wins, so strings 47360 and 47374 both end up as
                // UPCA.
                switch (barcodeTypeCombo.Text)
                {
                    case string kind when kind == LocalizedText.StringTable.GetString(47360):
                        t = BarcodeLib.TYPE.UPCA;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47374):
                        t = BarcodeLib.TYPE.UPCA;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47410):
                        t = BarcodeLib.TYPE.UPCE;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47424):
                        t = BarcodeLib.TYPE.UPC_SUPPLEMENTAL_2DIGIT;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47460):
                        t = BarcodeLib.TYPE.UPC_SUPPLEMENTAL_5DIGIT;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47034):
                        t = BarcodeLib.TYPE.EAN13;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47496):
                        t = BarcodeLib.TYPE.JAN13;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47512):
                        t = BarcodeLib.TYPE.EAN8;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47526):
                        t = BarcodeLib.TYPE.ITF14;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(46478):
                        t = BarcodeLib.TYPE.Codabar;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47542):
                        t = BarcodeLib.TYPE.PostNet;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47560):
                        t = BarcodeLib.TYPE.BOOKLAND;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(46514):
                        t = BarcodeLib.TYPE.CODE11;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(46444):
                        t = BarcodeLib.TYPE.CODE39;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47590):
                        t = BarcodeLib.TYPE.CODE39Extended;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(46496):
                        t = BarcodeLib.TYPE.CODE93;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47626):
                        t = BarcodeLib.TYPE.LOGMARS;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47644):
                        t = BarcodeLib.TYPE.MSI_Mod10;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47654):
                        t = BarcodeLib.TYPE.Interleaved2of5;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47694):
                        t = BarcodeLib.TYPE.Industrial2of5;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47732):
                        t = BarcodeLib.TYPE.Standard2of5;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(43970):
                        t = BarcodeLib.TYPE.CODE128;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47766):
                        t = BarcodeLib.TYPE.CODE128A;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47790):
                        t = BarcodeLib.TYPE.CODE128B;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47814):
                        t = BarcodeLib.TYPE.CODE128C;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47838):
                        t = BarcodeLib.TYPE.EAN128;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47866):
                        t = BarcodeLib.TYPE.EAN128A;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47888):
                        t = BarcodeLib.TYPE.EAN128B;
                        break;
                    case string kind when kind == LocalizedText.StringTable.GetString(47910):
                        t = BarcodeLib.TYPE.EAN128C;
                        break;
                    // An unmatched name shows a message, in Traditional Chinese for TW and English
                    // otherwise, and leaves t unset.
                    default:
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("TW") ? "無法辨別的條碼类型!" : "Unrecognizable barcode type");
                        break;
                }
                if (t != BarcodeLib.TYPE.UNSPECIFIED)
                {
                    try
                    {
                        // No human-readable label is needed, because the encode only tests whether
                        // the data fits the symbology.
                        b.IncludeLabel = false;
                        // Encode2String throws for data the chosen type cannot hold. The catch
                        // turns that into a message captioned LSLanguage.New8 and keeps the dialog
                        // open.
                        b.Encode2String(t, previewTextBox.Text);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, LSLanguage.New8, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                }
                else
                {
                    // For an unknown kind, the second tab (index 1) is shown and nothing is saved.
                    tabControl.SelectedIndex = 1;
                    return;
                }
            }
            else if (barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46682)) != -1)
            {
                try
                {
                    // The ZXing writer renders to a bitmap that is discarded; only whether Encode
                    // throws matters.
                    BarcodeWriter qrw = new BarcodeWriter();
                    qrw.Format = BarcodeFormat.QR_CODE;

                    qrw.Renderer = new BitmapRenderer
                    {
                        Background = Color.White,
                        Foreground = Color.Black
                    };
                    var _qrCodeEncodingOptions = new ZXing.QrCode.QrCodeEncodingOptions();

                    // Index 0 leaves QrVersion null, so the encoder chooses the version. Index n
                    // asks for version n, e.g. index 5 gives version 5, and data too large for
                    // that fixed version makes Encode throw.
                    if (itemCombo.SelectedIndex > 0)
                    {
                        _qrCodeEncodingOptions.QrVersion = new System.Nullable<int>(itemCombo.SelectedIndex);
                    }

                    // Index 1 selects UTF-8 and every other index, including 0, falls to
                    // Shift_JIS. The same index is saved as charencoding below, so the trial
                    // matches the stored setting.
                    if (extraCombo.SelectedIndex == 1)//UTF-8
                    {
                        _qrCodeEncodingOptions.CharacterSet = ("UTF-8");
                    }
                    else//Shift_JIS
                    {
                        _qrCodeEncodingOptions.CharacterSet = "Shift_JIS";
                    }
                    // With ECI disabled, no ECI segment naming the character set is put into the
                    // symbol.
                    _qrCodeEncodingOptions.DisableECI = true;

                    // Indexes 0 to 3 map to L, M, Q and H in turn. Any other index leaves the
                    // options' own default. The same index is stored as errorcorrection further
                    // down.
                    if (typeCombo.SelectedIndex == 0)//L（约7%）
                    {
                        _qrCodeEncodingOptions.ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.L;
                    }
                    else if (typeCombo.SelectedIndex == 1)//M（约15%）
                    {
                        _qrCodeEncodingOptions.ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.M;
                    }
                    else if (typeCombo.SelectedIndex == 2)//Q（约25%）
                    {
                        _qrCodeEncodingOptions.ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.Q;
                    }
                    else if (typeCombo.SelectedIndex == 3)//H（约30%）
                    {
                        _qrCodeEncodingOptions.ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.H;
                    }

                    // A zero margin and a 1 by 1 size keep the trial render small; the image
                    // itself is never used.
                    _qrCodeEncodingOptions.Margin = 0;
                    _qrCodeEncodingOptions.Width = 1;
                    _qrCodeEncodingOptions.Height = 1;
                    qrw.Options = _qrCodeEncodingOptions;

                    qrw.Encode(previewTextBox.Text);
                }
                catch (Exception ex)
                {
                    // An exception text containing "input too long" becomes a fixed
                    // beyond-specification message, and that message's language test covers TW
                    // only. Any other error shows its own text under the LSLanguage.New9 caption.
                    if (ex.Message.IndexOf("input too long") != -1)
                    {
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("TW") ? "超出條碼规格! " : "Beyond barcode specification! ", "注意", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        MessageBox.Show(ex.Message, LSLanguage.New9, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    return;
                }
            }
            else if (barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46712)) != -1)
            {
                try
                {
                    // The builder with 50000 capacity receives the native output. Either a return
                    // value of 0 or less, or an empty builder, counts as failure.
                    StringBuilder hanxinData = new StringBuilder(50000);
                    // The preview text is passed between two "<L>" markers exactly as written
                    // here, and the numeric arguments are fixed.
                    if (HanXinEncoder.ZM_2DMAKE_HANXIN(1, 1, 0, 0, 0, 0, 2, 1, 2, "<L>" + previewTextBox.Text + "<L>", hanxinData) <= 0 || hanxinData.Length == 0)
                    {
                        // These messages test only the CN prefix, so TW and all other users get
                        // English.
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("CN") ? "创建条码错误" : "Failed to create barcode", "注意", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("CN") ? "创建条码错误" : "Failed to create barcode", "注意", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            else if (barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46722)) != -1)
            {
                try
                {
                    // The struct behind the native handle is copied into a managed value so that
                    // its fields can be set from C#.
                    IntPtr symbolPtr = zmcodeClass.ZBarcode_Create();
                    zmcodeClass.zint_symbol symbol = (zmcodeClass.zint_symbol)Marshal.PtrToStructure(symbolPtr, typeof(zmcodeClass.zint_symbol));
                    // These fixed values change only the managed copy; the native object at
                    // symbolPtr is left as created.
                    symbol.symbology = 142;
                    symbol.scale = 1f;
                    symbol.input_mode = 1;
                    symbol.output_options |= 1024;
                    // A separate unmanaged block the size of the struct is zero-filled by copying
                    // a fresh all-zero array into it. StructureToPtr then writes the edited copy,
                    // and the encode works on this block, not on symbolPtr.
                    IntPtr symbolBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(symbol));
                    Marshal.Copy(new byte[Marshal.SizeOf(symbol)], 0, symbolBuffer, Marshal.SizeOf(symbol));
                    try
                    {
                        try
                        {
                            // fDeleteOld is false because the freshly filled block holds no
                            // earlier struct to release.
                            Marshal.StructureToPtr(symbol, symbolBuffer, false);
                            // The text goes to the native call as UTF-8 bytes.
                            byte[] data = Encoding.UTF8.GetBytes(previewTextBox.Text);
                            // A nonzero return from the encode is treated as failure and ends the
                            // method with a message.
                            if (zmcodeClass.ZBarcode_Encode(symbolBuffer, data, 0) != 0)
                            {
                                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("CN") ? "创建条码错误" : "Failed to create barcode", "注意", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }
                            // After a successful encode, the handle from ZBarcode_Create is
                            // released with ZBarcode_Delete.
                            zmcodeClass.ZBarcode_Delete(symbolPtr);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("CN") ? "条码编码错误: " + ex.Message : "Failed to create barcode", "注意", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                    finally
                    {
                        // The finally block frees the unmanaged block on every way out of the
                        // inner try, including its returns.
                        Marshal.FreeHGlobal(symbolBuffer);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("CN") ? "创建条码错误: " + ex.Message : "Failed to create barcode", "注意", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            else if (barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46844)) != -1)
            {
                try
                {
                    DmtxImageEncoder encoder = new DmtxImageEncoder();
                    DmtxImageEncoderOptions options = new DmtxImageEncoderOptions();

                    // 设置尺寸类型
                    if (pitchCombo.SelectedIndex == 0)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbolSquareAuto;
                    }
                    else if (pitchCombo.SelectedIndex == 1)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbolSquareAuto;
                    }
                    else if (pitchCombo.SelectedIndex == 2)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbolRectAuto;
                    }
                    else if (pitchCombo.SelectedIndex == 3)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol10x10;
                    }
                    else if (pitchCombo.SelectedIndex == 4)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol12x12;
                    }
                    else if (pitchCombo.SelectedIndex == 5)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol14x14;
                    }
                    else if (pitchCombo.SelectedIndex == 6)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol16x16;
                    }
                    else if (pitchCombo.SelectedIndex == 7)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol18x18;
                    }
                    else if (pitchCombo.SelectedIndex == 8)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol20x20;
                    }
                    else if (pitchCombo.SelectedIndex == 9)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol22x22;
                    }
                    else if (pitchCombo.SelectedIndex == 10)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol24x24;
                    }
                    else if (pitchCombo.SelectedIndex == 11)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol26x26;
                    }
                    else if (pitchCombo.SelectedIndex == 12)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol32x32;
                    }
                    else if (pitchCombo.SelectedIndex == 13)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol36x36;
                    }
                    else if (pitchCombo.SelectedIndex == 14)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol40x40;
                    }
                    else if (pitchCombo.SelectedIndex == 15)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol44x44;
                    }
                    else if (pitchCombo.SelectedIndex == 16)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol48x48;
                    }
                    else if (pitchCombo.SelectedIndex == 17)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol52x52;
                    }
                    else if (pitchCombo.SelectedIndex == 18)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol64x64;
                    }
                    else if (pitchCombo.SelectedIndex == 19)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol72x72;
                    }
                    else if (pitchCombo.SelectedIndex == 20)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol80x80;
                    }
                    else if (pitchCombo.SelectedIndex == 21)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol88x88;
                    }
                    else if (pitchCombo.SelectedIndex == 22)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol96x96;
                    }
                    else if (pitchCombo.SelectedIndex == 23)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol104x104;
                    }
                    else if (pitchCombo.SelectedIndex == 24)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol120x120;
                    }
                    else if (pitchCombo.SelectedIndex == 25)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol132x132;
                    }
                    else if (pitchCombo.SelectedIndex == 26)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol144x144;
                    }
                    else if (pitchCombo.SelectedIndex == 27)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol8x18;
                    }
                    else if (pitchCombo.SelectedIndex == 28)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol8x32;
                    }
                    else if (pitchCombo.SelectedIndex == 29)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol12x26;
                    }
                    else if (pitchCombo.SelectedIndex == 30)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol12x36;
                    }
                    else if (pitchCombo.SelectedIndex == 31)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol16x36;
                    }
                    else if (pitchCombo.SelectedIndex == 32)
                    {
                        options.SizeIdx = DmtxSymbolSize.DmtxSymbol16x48;
                    }

                    // A zero margin and one-pixel modules give the smallest image, since only the
                    // success of the encode is used.
                    options.MarginSize = 0;
                    options.ModuleSize = 1;

                    // Both a null result and any exception are reported as data beyond the
                    // specification.
                    if (encoder.EncodeImage(previewTextBox.Text, options) == null)
                    {
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("TW") ? "超出條碼规格!" : "Beyond barcode specification!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("TW") ? "超出條碼规格!" : "Beyond barcode specification!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }

            // From here on, every check has passed and the dialog's values are written to
            // BarcodeObject and the related label objects.
            ApplyShareName();
            // enable is set only when ChangeWidthHeight is true; otherwise it keeps its earlier
            // value.
            if (ChangeWidthHeight)
            {
                BarcodeObject.enable = true;
            }
            // The list-view tags are joined as "id;" pieces, e.g. tags 3 and 7 give "3;7;". The
            // joined string is also stored as datachild_IDs.
            string child_IDs = "";
            foreach (ListViewItem child in variableListView.Items)
            {
                child_IDs += child.Tag + ";";
            }
            // RemoveEmptyEntries drops the empty piece after the final semicolon, so "3;7;" splits
            // into {"3","7"}.
            string[] id_strs = child_IDs.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            // The loop runs backwards so that removing an item does not shift entries not yet
            // visited. With ids {"3","7"}, a variable with id 5 is removed and variables 3 and 7
            // are kept.
            for (int x = Variables.Count - 1; x >= 0; x--)
            {
                CommonClass.Variable v = Variables[x];
                bool exists = false;
                for (int i = 0; i < id_strs.Length; i++)
                {
                    string id_str = id_strs[i];
                    // Ids are matched as text, comparing each tag string with the variable's id
                    // formatted by ToString.
                    if (string.Compare(id_str, Variables[x].id.ToString()) == 0)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    Variables.Remove(v);
                }
            }

            // Each remaining variable with a nonempty sharename replaces any variable in other
            // label objects that has the same sharename. The slot then gets back the id it had
            // before, so the other object keeps its own variable ids.
            foreach (CommonClass.Variable variable in Variables)
            {
                if (variable.sharename.Length > 0)
                {
                    foreach (LabelObject lo in LabelObjectList)
                    {
                        // The barcode's own object is skipped here, because its whole list is
                        // replaced a few lines below.
                        if (lo.id != BarcodeObject.id)
                        {
                            for (int j = 0; j < lo.Variables.Count; j++)
                            {
                                CommonClass.Variable v = lo.Variables[j];
                                if (v.sharename.Length > 0 && string.Compare(variable.sharename, v.sharename) == 0)
                                {
                                    int id = v.id;
                                    v = variable;
                                    v.id = id;
                                    lo.Variables[j] = v;
                                }
                            }
                        }
                    }
                }
            }

            // The pruned list becomes the object's variable list, together with the joined id
            // string from the list view.
            BarcodeObject.Variables = Variables;
            BarcodeObject.datachild_IDs = child_IDs;
            BarcodeObject.barcodekind = barcodeTypeCombo.Text;
            // Number fields are parsed with the invariant culture, so "2.5" gives 2.5 under any
            // system locale. Text that is not a number throws.
            BarcodeObject.barcodescale = Single.Parse(dataCombo.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            // Unlike the float fields, this int.Parse uses the current culture.
            BarcodeObject.code39widthratio = int.Parse(subtypeCombo.Text);
            // Several settings are stored as the combo's SelectedIndex, not its text; an
            // unselected combo gives -1.
            BarcodeObject.pdf417_rows = heightCombo.SelectedIndex;
            BarcodeObject.pdf417_columns = sizeCombo.SelectedIndex;
            BarcodeObject.direction = optionCombo.SelectedIndex;
            BarcodeObject.barcodeheight = Single.Parse(inputTextBox.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            BarcodeObject.code39startchar = checkOption.Checked;
            BarcodeObject.code39checknum = checkOptionExtra.Checked;
            BarcodeObject.errorcorrection = typeCombo.SelectedIndex;
            BarcodeObject.textposition = modeCombo.SelectedIndex;
            BarcodeObject.textoffset = Single.Parse(stepTextBox.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            BarcodeObject.guardlineheight = Single.Parse(serialTextBox.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            BarcodeObject.textalign = serialModeCombo.SelectedIndex;
            BarcodeObject.textusetemplate = serialCheckBox.Checked;
            BarcodeObject.texttemplate = prefixTextBox.Text;
            BarcodeObject.charencoding = extraCombo.SelectedIndex;
            BarcodeObject.qrversion = itemCombo.SelectedIndex;
            BarcodeObject.datamatrixShape = pitchCombo.SelectedIndex;
            BarcodeObject.baradjustvalue = barwidthadjustnum;
            BarcodeObject.barcodecolor = colorCombo.BackColor;
            // The first entry stands for the default font, chosen for the data as a new text's is.
            BarcodeObject.textfont = fontCombo.SelectedIndex == 0 ? CommonClass.getDefaultFontname(previewTextBox.Text) : fontCombo.Text;
            BarcodeObject.fontstyle = (boldCheckBox.Checked ? (int)FontStyle.Bold : 0);
            BarcodeObject.fontsize = Single.Parse(fontSizeCombo.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            BarcodeObject.blackbackground = blackbackground.Checked;
            BarcodeObject.chargap = Single.Parse(spacingTextBox.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            // The decimal is formatted with invariant culture and parsed back as a float, e.g.
            // 1.25 becomes "1.25" and then 1.25f.
            BarcodeObject.charHZoom = Single.Parse(scaleUpDown.Value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            BarcodeObject.transparent = controlCheckBox3.Checked;
            BarcodeObject.disallowprint = controlCheckBox1.Checked;
            BarcodeObject.disallowdrag = controlCheckBox2.Checked;
            BarcodeObject.Xposition = Single.Parse(marginXTextBox.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            BarcodeObject.Yposition = Single.Parse(marginYTextBox.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            BarcodeObject.barcodealign = alignCombo.SelectedIndex;
            BarcodeObject.processasciicontrolchar = asciiControlCheckBox.Checked;
            // The specified printer is saved only when CommonClass.defaultysms is 2. Index 0 in
            // the version combo clears both name and port.
            if (CommonClass.defaultysms == 2)
            {
                if (versionCombo.SelectedIndex > 0)
                {
                    try
                    {
                        // The entry is split at its last underscore, e.g. "Label_Printer_USB001"
                        // gives the name "Label_Printer" and the port "_USB001", underscore kept.
                        // An entry with no underscore makes Substring throw, and the empty catch
                        // leaves both fields unchanged.
                        string pstr = versionCombo.Items[versionCombo.SelectedIndex].ToString();
                        string ps1 = pstr.Substring(0, pstr.LastIndexOf("_"));
                        string ps2 = pstr.Substring(pstr.LastIndexOf("_"));
                        BarcodeObject.Specifiedprintername = ps1;
                        BarcodeObject.Specifiedprinterport = ps2;
                    }
                    catch
                    {
                    }
                }
                else
                {
                    BarcodeObject.Specifiedprintername = "";
                    BarcodeObject.Specifiedprinterport = "";
                }
            }

            // Only the last group id in each list is compared. Every other object whose last group
            // id matches takes this barcode's colour, transparency, no-print and no-drag flags,
            // and nothing else.
            if (BarcodeObject.groupidlist.Count > 0)
            {
                int groupid = BarcodeObject.groupidlist[BarcodeObject.groupidlist.Count - 1];
                foreach (LabelObject l in LabelObjectList)
                {
                    if (BarcodeObject.id != l.id && l.groupidlist.Count > 0)
                    {
                        int id = l.groupidlist[l.groupidlist.Count - 1];
                        if (groupid == id)
                        {
                            l.barcodecolor = BarcodeObject.barcodecolor;
                            l.transparent = BarcodeObject.transparent;
                            l.disallowprint = BarcodeObject.disallowprint;
                            l.disallowdrag = BarcodeObject.disallowdrag;
                        }
                    }
                }
            }

            // DialogResult.Yes tells the caller of the dialog that the settings were applied.
            DialogResult = DialogResult.Yes;
            Close();
        }
    }
}

/*
 * Shows a popup color picker that edits one zone color as a hue knob plus a brightness slider and
 * stores it as a packed RGB integer. The constructor reads the stored color for the given mode and
 * button, converts it to HSL to preset both controls, places the window beside the caller's button
 * and labels it in the UI language. Drags and key releases on the controls rebuild a six-digit hex
 * color through ConvertHSLtoRGB, paint it into the slider's gradient and report it through the
 * ColorValueChanged callback. A global mouse press outside the window writes the color to the
 * settings store, unhooks itself and closes the window, while the apply-all button writes it to
 * every zone of the current mode.
 */
using System;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Linq;
using System.Diagnostics;
using Microsoft.Win32;



namespace WpfApplication1
{
    /// <summary>
    /// Interaction logic for TyphonHSL.xaml
    /// </summary>
    public partial class TyphonHSL : Window
    {
        #region Variables
        private string strSaturation;
        private string strBright;
        /// <summary>
        /// Brightness as a 0..1 fraction, the slider value divided by 100, passed as L to
        /// ConvertHSLtoRGB.
        /// </summary>
        private double Lvalue;
        private double doubleH;
        /// <summary>
        /// Scratch channel values in the 0..1 range, shared by both conversion methods; each call
        /// overwrites them.
        /// </summary>
        private double tmpR;
        private double tmpG;
        private double tmpB;
        /// <summary>
        /// Last result of ConvertHSLtoRGB, each channel rounded to an integer in 0..255 before it
        /// is formatted as hex.
        /// </summary>
        private int rgbR;
        private int rgbG;
        private int rgbB;
        /// <summary>
        /// Hue in whole degrees, the knob value rounded; doubleH holds the same number as a double
        /// for the conversion call.
        /// </summary>
        private int Hvalue;
        /// <summary>
        /// Outputs of ConvertRGBtoHSL: H in degrees, S and L on a 0..100 scale after its final
        /// scaling step.
        /// </summary>
        private double H;
        private double S;
        private double L;
        /// <summary>
        /// Saturation passed to every HSL-to-RGB conversion. None of the methods here assign it, so
        /// colors stay fully saturated and brightness alone moves them toward black or white.
        /// </summary>
        private double Svalue = 1.0;
        /// <summary>
        /// Stored color string read in the constructor; the parsing below needs at least eight
        /// characters, with the six hex digits starting at index 2.
        /// </summary>
        private string hex;
        /// <summary>
        /// newColor parsed as a base-16 integer, the form written to the settings store; "FF8000"
        /// becomes 16744448.
        /// </summary>
        private UInt32 iColor;
        /// <summary>
        /// Brush taken from the brightness slider's resources; its gradient stop 1 is repainted
        /// with the current color whenever the hue changes.
        /// </summary>
        LinearGradientBrush linearGradientBrush;
        LinearGradientBrush SaturationLinearGradient;
        OmenColorReg myRegistry = new OmenColorReg();
        RegistryKey baseRegistryKey = Registry.CurrentUser;
        /// <summary>
        /// Settings store used for every color read and write in this window.
        /// </summary>
        OmenColorReg SettingsReg = new OmenColorReg();

        RegistryKey rMode;
        #endregion

        /// <summary>
        /// True while the left button is held on the hue knob's ellipse; Ellipse_MouseMove acts
        /// only while it is set. The next two flags do the same for the saturation and brightness
        /// sliders.
        /// </summary>
        bool _isPressed = false;
        bool _isSPressed = false;
        bool _isBPressed = false;
        bool _bKnobKeyUp = false;

        /// <summary>
        /// Canvas holding each control's template, found on the first drag move and cached so later
        /// moves measure the pointer against it.
        /// </summary>
        Canvas _templateCanvas;
        Canvas _templateCanvasS;
        Canvas _templateCanvasB;
        /// <summary>
        /// Button index from the constructor, used as the zone number in writes and in callbacks.
        /// </summary>
        int iCurrZone;
        /// <summary>
        /// Value name built in the constructor from mode and button; it stays null for modes other
        /// than 1, 2 and 4.
        /// </summary>
        string sKeyName;
        string sCurrPro;
        string sCurStep;
        /// <summary>
        /// Current color as six hex digits RRGGBB, with no prefix or alpha; every handler that
        /// writes or reports a color uses it.
        /// </summary>
        string newColor;
        /// <summary>
        /// Mode number: 1 uses Basic keys, 2 uses Zone keys under a step subkey, 4 uses the two
        /// Audio keys.
        /// </summary>
        int iCurMode;
        /// <summary>
        /// Caller's callback, invoked with the color whenever it changes or is applied.
        /// </summary>
        ColorValueChanged myFunc;
        #region Constructor
        /// <summary>
        /// iTop and iLeft anchor the window position, iBtn picks the zone and key, func receives
        /// color updates, iMode selects the key scheme, and sProfile and sStep name where the color
        /// is read and written.
        /// </summary>
        public TyphonHSL(double iTop, double iLeft, int iBtn, ColorValueChanged func, int iMode, string sProfile, string sStep)
        {

            // When another process with this executable's name is running, Close is requested; the
            // setup below still runs.
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                this.Close();
            }

            // Localized word for zone, defaulting to English. Each check is a separate if, so when
            // two checks match the same culture the later one wins, as with the two "ro" checks.
            String sZone = "Zone";

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ar")
            {
                sZone = "المنطقة ";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ba" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "bg")
            {
                sZone = "Зона";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "cs")
            {
                sZone = "Zóna";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "da")
            {
                sZone = "Zone";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "de")
            {
                sZone = "Bereich";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "el")
            {
                sZone = "Ζώνη";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "es")
            {
                sZone = "Zona";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "et")
            {
                sZone = "Tsoon";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "fi")
            {
                sZone = "Vyöhyke";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "he")
            {
                sZone = "אזור";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "hr")
            {
                sZone = "Zona";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "hu")
            {
                sZone = "zóna";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "it")
            {
                sZone = "Zona";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ja")
            {
                sZone = "ゾーン";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ko")
            {
                sZone = "영역";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ro")
            {
                sZone = "";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lt")
            {
                sZone = "zona";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lv")
            {
                sZone = "zona";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "no")
            {
                sZone = "Sone";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "nl")
            {
                sZone = "Zone";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "pt-pt")
            {
                sZone = "Zona";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "pt-br" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "pt")
            {
                sZone = "Zona";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "pl")
            {
                sZone = "Strefa";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ro")
            {
                sZone = "Zona";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ru")
            {
                sZone = "Зона";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "sk")
            {
                sZone = "Zóna";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "sl")
            {
                sZone = "Območje";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "sr")
            {
                sZone = "Zona";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "sv")
            {
                sZone = "Zon";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "th")
            {
                sZone = "โซน";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "tr")
            {
                sZone = "Alan";
            }
            // Chinese variants are told apart by the full culture name, because both share the
            // two-letter code "zh".
            if (CultureManager.UICulture.Name.ToLower() == "zh-cn")
            {
                sZone = "区域";
            }
            if (CultureManager.UICulture.Name.ToLower() == "zh-tw")
            {
                sZone = "感應區";
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "fr")
            {
                sZone = "Zone";
            }

                // Builds the XAML controls; every step below touches btnApplyAll, txtApplyAll,
                // sRoundBright, knob or CurrName, so it must come first.
                this.InitializeComponent();
            btnApplyAll.IsTabStop = false;
            // Hebrew and Arabic text is laid out right to left.
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "he" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ar")
            {
                txtApplyAll.FlowDirection = FlowDirection.RightToLeft;
            }

            myFunc = func;
            iCurrZone = iBtn;
            iCurMode = iMode;
            sCurrPro = sProfile;
            sCurStep = sStep;

            
            

            // Needs the controls built above; the brush is later recolored in place, so changes to
            // it show on the slider at once.
            linearGradientBrush = (LinearGradientBrush)sRoundBright.FindResource("OmenBrightBrush");

            
            // Key name by mode, for example mode 1 with button 3 gives "Basic3", mode 2 gives
            // "Zone3", and mode 4 maps buttons 0-3 to "AudioA" and 4-8 to "AudioB".
            if (iMode == 1 )
            {
                sKeyName = "Basic" + iBtn;
            }
            else if(iMode == 2 )
            {
                sKeyName = "Zone" + iBtn;
            }
            else if (iMode == 4)
            {
                if (iBtn == 0 || iBtn == 1 || iBtn == 2 || iBtn == 3)
                {
                    sKeyName = "AudioA";
                }
                else if (iBtn == 4 || iBtn == 5 || iBtn == 6 || iBtn == 7 || iBtn == 8)
                {
                    sKeyName = "AudioB";
                }

            }
            
            // Mode 2 reads from the step subkey under the profile, every other mode reads from the
            // profile itself.
            if (iMode != 2)
            {
                hex = SettingsReg.Read(sKeyName, sProfile);
            }
            else
            {
                if (iMode == 2)
                {
                    hex = SettingsReg.Read(sKeyName, sProfile + "\\" + sStep);
                }
            }
            // Takes six characters after the first two, so a stored "0x00FF80" yields "00FF80"; a
            // shorter string makes Substring throw.
            newColor = hex.Substring(2, 6);

            // Only when this check passes are the stored channels parsed from hex pairs and fed to
            // ConvertRGBtoHSL, which presets the brightness slider and hue knob.
            if(SettingsReg.o != null)
            {
                int iRed = Convert.ToInt32(hex.Substring(2, 2), 16);
                int iGreen = Convert.ToInt32(hex.Substring(4, 2), 16);
                int iBlue = Convert.ToInt32(hex.Substring(6, 2), 16);
                ConvertRGBtoHSL(iRed, iGreen, iBlue);
                // The last six characters give the gradient color, prefixed with "FF" for full
                // alpha.
                string strfin = hex.Substring(hex.Length - 6);

                linearGradientBrush.GradientStops[1].Color = (Color)ColorConverter.ConvertFromString("#FF" + strfin);
            }

            // Each zone button has its own offset from the anchor point; zone 0, for example,
            // opens 50 above-to-below and 200 to the left of iTop and iLeft.
            if (iMode == 1 || iMode == 2)
            {
                if (iBtn == 0)
                {
                    
                    
                    this.Top = iTop + 50;
                    this.Left = iLeft - 200;
                    if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "hu" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lv")
                    {
                        CurrName.Text = "0. " + sZone;
                    }
                    else
                    {
                        CurrName.Text = sZone + " 0";
                    }
                    CurrName.Visibility = System.Windows.Visibility.Visible;
                    


                }
                else if (iBtn == 1)
                {
                    this.Top = iTop + 180;
                    this.Left = iLeft - 27;
                    // Hungarian and Latvian place an ordinal before the word ("1. "), Arabic and
                    // Lithuanian a bare number before it, and all other languages the number after
                    // it.
                    if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "hu" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lv")
                    {
                        CurrName.Text = "1. " + sZone;
                    }
                    else if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ar" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lt")
                    {
                        CurrName.Text = "1 " + sZone;
                    }
                    else
                    {
                        CurrName.Text = sZone + " 1";
                    }
                    CurrName.Visibility = System.Windows.Visibility.Visible;
                    
                }
                else if (iBtn == 2)
                {
                    this.Top = iTop + 288;
                    this.Left = iLeft - 133;
                    if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "hu" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lv")
                    {
                        CurrName.Text = "2. " + sZone;
                    }
                    else if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ar" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lt")
                    {
                        CurrName.Text = "2 " + sZone;
                    }
                    else
                    {
                        CurrName.Text = sZone + " 2";
                    }
                    CurrName.Visibility = System.Windows.Visibility.Visible;
                    
                }
                else if (iBtn == 3)
                {
                    this.Top = iTop + 150;
                    this.Left = iLeft - 305;
                    if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "hu" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lv")
                    {
                        CurrName.Text = "3. " + sZone;
                    }
                    else if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ar" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lt")
                    {
                        CurrName.Text = "3 " + sZone;
                    }
                    else
                    {
                        CurrName.Text = sZone + " 3";
                    }
                    CurrName.Visibility = System.Windows.Visibility.Visible;
                    
                }
                else if (iBtn == 4)
                {
                    this.Left = iLeft - 133;
                    this.Top = iTop + 120;
                    if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "hu" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lv")
                    {
                        CurrName.Text = "4. " + sZone;
                    }
                    else if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ar" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lt")
                    {
                        CurrName.Text = "4 " + sZone;
                    }
                    else
                    {
                        CurrName.Text = sZone + " 4";
                    }
                    CurrName.Visibility = System.Windows.Visibility.Visible;
                }
                else if (iBtn == 5)
                {
                    this.Top = iTop + 150;
                    this.Left = iLeft - 134;
                    if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "hu" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lv")
                    {
                        CurrName.Text = "5. " + sZone;
                    }
                    else if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ar" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lt")
                    {
                        CurrName.Text = "5 " + sZone;
                    }
                    else
                    {
                        CurrName.Text = sZone + " 5";
                    }
                    CurrName.Visibility = System.Windows.Visibility.Visible;
                }
                else if (iBtn == 6)
                {
                    this.Top = iTop + 213;
                    this.Left = iLeft - 196;
                    if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "hu" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lv")
                    {
                        CurrName.Text = "6. " + sZone;
                    }
                    else if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ar" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lt")
                    {
                        CurrName.Text = "6 " + sZone;
                    }
                    else
                    {
                        CurrName.Text = sZone + " 6";
                    }
                    CurrName.Visibility = System.Windows.Visibility.Visible;
                }
                else if (iBtn == 7)
                {
                    this.Top = iTop + 182;
                    this.Left = iLeft - 196;
                    if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "hu" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lv")
                    {
                        CurrName.Text = "7. " + sZone;
                    }
                    else if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ar" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lt")
                    {
                        CurrName.Text = "7 " + sZone;
                    }
                    else
                    {
                        CurrName.Text = sZone + " 7";
                    }
                    CurrName.Visibility = System.Windows.Visibility.Visible;
                }
                else if (iBtn == 8)
                {
                    this.Top = iTop + 252;
                    this.Left = iLeft - 175;
                    if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "hu" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lv")
                    {
                        CurrName.Text = "8. " + sZone;
                    }
                    else if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ar" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lt")
                    {
                        CurrName.Text = "8 " + sZone;
                    }
                    else
                    {
                        CurrName.Text = sZone + " 8";
                    }
                    CurrName.Visibility = System.Windows.Visibility.Visible;
                }

            }
            else if (iMode == 4)
            {
                

                // Mode 4 reuses the offsets of zone 3 for the treble buttons and those of zone 7
                // for the bass buttons.
                if (iBtn == 0 || iBtn == 1 || iBtn == 2 || iBtn == 3)
                {
                    this.Top = iTop + 150;
                    this.Left = iLeft - 305;
                    CurrName.Text = "Treble";
                    CurrName.Visibility = System.Windows.Visibility.Visible;
                }
                else if (iBtn == 4 || iBtn == 5 || iBtn == 6 || iBtn == 7 || iBtn == 8)
                {
                    this.Top = iTop + 182;
                    this.Left = iLeft - 196;
                    CurrName.Text = "Bass";
                    CurrName.Visibility = System.Windows.Visibility.Visible;
                }
            }

            // Listens to presses anywhere on screen so a click outside the window can commit and
            // close it; ChkMouseDown removes this handler.
            MouseHook.OnMouseDown += ChkMouseDown;

        }
        #endregion

        #region Functions
        /// <summary>
        /// p is in screen coordinates. The window's own corners, (0, 0) and its Width and Height,
        /// are mapped to screen with PointToScreen. Presses inside the rectangle are ignored.
        /// </summary>
        void ChkMouseDown(object sender, Point p)
        {
            Point windowTopLeft = PointToScreen(new Point(0.0, 0.0));
            Point windowBottomRight = PointToScreen(new Point(Width, Height));
            if (p.X < windowTopLeft.X || p.Y < windowTopLeft.Y || p.X > windowBottomRight.X || p.Y > windowBottomRight.Y)
            {
                // The write target depends on the mode stored by the constructor.
                if (iCurMode == 1 )
                {
                    WriteFinalColor("Basic", iCurrZone);
                }
                else if (iCurMode == 2 )
                {
                    // The step name is passed as the mode, so WriteFinalColor writes only when
                    // that name contains "ColorShow".
                    WriteFinalColor(sCurStep, iCurrZone);
                    
                   
                }
                else if (iCurMode == 4)
                {
                    // Both ranges make the same call; the Audio branch of WriteFinalColor uses
                    // sKeyName, which the constructor already chose from the button.
                    if (iCurrZone == 0 || iCurrZone == 1 || iCurrZone == 2 || iCurrZone == 3)
                    {
                        WriteFinalColor("Audio", iCurrZone);
                    }
                    else if (iCurrZone == 4 || iCurrZone == 5 || iCurrZone == 6 || iCurrZone == 7 || iCurrZone == 8)
                    {
                        WriteFinalColor("Audio", iCurrZone);
                    }
                    
                }
                // Unhooks before closing so the global hook stops calling into a closed window.
                MouseHook.OnMouseDown -= ChkMouseDown;
                this.Close();
            }
        }
        #endregion

        #region Button Click
        
        private void Bright_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
           
            // Rebuilds the color from the knob and slider; with hue 0 and slider 75, Lvalue is
            // 0.75 and ConvertHSLtoRGB returns "FF8080". Unlike Knob_KeyUp, the gradient is not
            // repainted here.
            Hvalue = (int)Math.Round(knob.Value, 0);
            doubleH = Hvalue;
            Lvalue = (sRoundBright.Value / 100);
            Math.Round(Lvalue, 2);
            newColor = ConvertHSLtoRGB(doubleH, Svalue, Lvalue);
            iColor = Convert.ToUInt32(newColor, 16);
            myFunc(newColor, iCurrZone, false, false);
        }

        private void Knob_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            
            // Skipped while the knob is being dragged, because Ellipse_MouseMove already updates
            // the color then.
            if (_isPressed == false)
            {
                Hvalue = (int)Math.Round(knob.Value, 0);
                doubleH = Hvalue;
                strBright = sRoundBright.Value.ToString();
                double myBright = Convert.ToDouble(strBright);
                Lvalue = (myBright / 100);
                Math.Round(Lvalue, 2);
                newColor = ConvertHSLtoRGB(doubleH, Svalue, Lvalue);
                linearGradientBrush.GradientStops[1].Color = (Color)ColorConverter.ConvertFromString("#FF" + newColor);
                iColor = Convert.ToUInt32(newColor, 16);
                myFunc(newColor, iCurrZone, false, false);
            }
        }
        
        private void sRoundBright_KeyBoard(object sender, RoutedPropertyChangedEventArgs<double> e)
        {



        }

        private void btnApplyAll_click(object sender, RoutedEventArgs e)
        {
            if (iCurMode == 1)
            {
                // Writes the current color to Basic0 through Basic8 under the profile, so all nine
                // zones match.
                for (int i = 0; i < 9; i++)
                {
                    WriteFinalColor("Basic", i);
                }
            }
            else if (iCurMode == 2)
            {
                // Each call goes through WriteFinalColor with the step name, so nine Zone values
                // under the step subkey are written only for ColorShow steps.
                for (int i = 0; i < 9; i++)
                {
                    WriteFinalColor(sCurStep, i);
                }
            }
            else if (iCurMode == 4)
            {
                // Audio mode has two keys, and both get the color.
                iColor = Convert.ToUInt32(newColor, 16);
                SettingsReg.Write(sCurrPro, "AudioA", iColor);
                SettingsReg.Write(sCurrPro, "AudioB", iColor);
            }
                // bAll is true here so the caller can treat this as an apply to every zone; the
                // window stays open.
                myFunc(newColor, iCurrZone, false, true);
        }

        private void WriteFinalColor(string sMode, int iZone)
        {
            // Parses the current hex once for whichever branch writes it.
            iColor = Convert.ToUInt32(newColor, 16);

            // Basic mode builds the value name from the zone, for example "Basic4", directly under
            // the profile.
            if (sMode == "Basic")
            {
                string sZone = sMode + iZone;
                SettingsReg.Write(sCurrPro, sZone, iColor);
            }
            else if (sMode == "Audio")
            {
                // Audio writes go to the key chosen in the constructor rather than one built from
                // iZone.
                SettingsReg.Write(sCurrPro, sKeyName, iColor);
            }
            else
            {
                // Step modes write "Zone" plus the zone number into the profile's step subkey; any
                // other sMode writes nothing.
                if (sMode.Contains("ColorShow"))
                {
                    string sZone = "Zone" + iZone;

                    SettingsReg.Write(sCurrPro + "\\" + sCurStep, sZone, iColor);
                }
               
            }

        }

        private void WriteBackupReg()
        {
            // Makes "DefaultBkup" the current profile, then fills it with defaults in the same
            // packed RGB layout as iColor.
            SettingsReg.WriteBasicInfo("CurrProfile", "DefaultBkup");

            SettingsReg.Write("DefaultBkup", "CurrMode", 1);

            // All nine Basic zones and the first ColorShow step start red; the four Global values
            // start at 100.
            SettingsReg.Write("DefaultBkup", "Basic0", 0xFF0000);
            SettingsReg.Write("DefaultBkup", "Basic1", 0xFF0000);
            SettingsReg.Write("DefaultBkup", "Basic2", 0xFF0000);
            SettingsReg.Write("DefaultBkup", "Basic3", 0xFF0000);
            SettingsReg.Write("DefaultBkup", "Basic4", 0xFF0000);
            SettingsReg.Write("DefaultBkup", "Basic5", 0xFF0000);
            SettingsReg.Write("DefaultBkup", "Basic6", 0xFF0000);
            SettingsReg.Write("DefaultBkup", "Basic7", 0xFF0000);
            SettingsReg.Write("DefaultBkup", "Basic8", 0xFF0000);
            SettingsReg.Write("DefaultBkup", "Global1", 100);
            SettingsReg.Write("DefaultBkup", "Global2", 100);
            SettingsReg.Write("DefaultBkup", "Global3", 100);
            SettingsReg.Write("DefaultBkup", "Global4", 100);

            //colorshow1
            SettingsReg.Write("DefaultBkup\\ColorShow1", "Zone0", 0xFF0000);
            SettingsReg.Write("DefaultBkup\\ColorShow1", "Zone1", 0xFF0000);
            SettingsReg.Write("DefaultBkup\\ColorShow1", "Zone2", 0xFF0000);
            SettingsReg.Write("DefaultBkup\\ColorShow1", "Zone3", 0xFF0000);
            SettingsReg.Write("DefaultBkup\\ColorShow1", "Zone4", 0xFF0000);
            SettingsReg.Write("DefaultBkup\\ColorShow1", "Zone5", 0xFF0000);
            SettingsReg.Write("DefaultBkup\\ColorShow1", "Zone6", 0xFF0000);
            SettingsReg.Write("DefaultBkup\\ColorShow1", "Zone7", 0xFF0000);
            SettingsReg.Write("DefaultBkup\\ColorShow1", "Zone8", 0xFF0000);

            // The second ColorShow step gets one shared color for all nine zones.
            SettingsReg.Write("DefaultBkup\\ColorShow2", "Zone0", 0xC9FF);
            SettingsReg.Write("DefaultBkup\\ColorShow2", "Zone1", 0xC9FF);
            SettingsReg.Write("DefaultBkup\\ColorShow2", "Zone2", 0xC9FF);
            SettingsReg.Write("DefaultBkup\\ColorShow2", "Zone3", 0xC9FF);
            SettingsReg.Write("DefaultBkup\\ColorShow2", "Zone4", 0xC9FF);
            SettingsReg.Write("DefaultBkup\\ColorShow2", "Zone5", 0xC9FF);
            SettingsReg.Write("DefaultBkup\\ColorShow2", "Zone6", 0xC9FF);
            SettingsReg.Write("DefaultBkup\\ColorShow2", "Zone7", 0xC9FF);
            SettingsReg.Write("DefaultBkup\\ColorShow2", "Zone8", 0xC9FF);
            // The SysMon values start at 1, and Group0..Group3 take their own index as value.
            SettingsReg.Write("DefaultBkup", "SysMon0", 1);
            SettingsReg.Write("DefaultBkup", "SysMon1", 1);
            SettingsReg.Write("DefaultBkup", "SysMon2", 1);
            SettingsReg.Write("DefaultBkup", "SysMon3", 1);
            SettingsReg.Write("DefaultBkup", "Group0", 0);
            SettingsReg.Write("DefaultBkup", "Group1", 1);
            SettingsReg.Write("DefaultBkup", "Group2", 2);
            SettingsReg.Write("DefaultBkup", "Group3", 3);

            //audio info
            SettingsReg.Write("DefaultBkup", "AudioA", 0xFF); //BLUE
            SettingsReg.Write("DefaultBkup", "AudioB", 0xFF0000); //RED
            
        }

        


        #endregion

        #region Events

        private void Ellipse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Arms Ellipse_MouseMove; the matching button-up handler or MouseReleased disarms it.
            _isPressed = true;
        }

        private void Ellipse_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _isPressed = false;
            // Reports the final color with bPressed false once the drag ends, since
            // Ellipse_MouseMove itself never calls back.
            myFunc(newColor, iCurrZone, false, false);
        }

        private void SliderB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Same pattern for the brightness slider: disarm, then send a non-dragging update.
            _isBPressed = false;
            myFunc(newColor, iCurrZone, false, false);
        }

        private void SliderB_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _isBPressed = true;
        }

        private void SliderS_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _isSPressed = false;
            myFunc(newColor, iCurrZone, false, false);
        }

        private void SliderS_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _isSPressed = true;
        }

        /// <summary>
        /// Runs from the global hook, so the drag ends even when the button is released outside the
        /// knob; it then unhooks itself.
        /// </summary>
        private void MouseReleased(object sender, Point e)
        {
            _isPressed = false;
            MouseHook.OnMouseUp -= MouseReleased;
        }
        private void BMouseReleased(object sender, Point e)
        {
            _isBPressed = false;
            MouseHook.OnMouseUp -= BMouseReleased;
        }

        private void SMouseReleased(object sender, Point e)
        {
            _isSPressed = false;
            MouseHook.OnMouseUp -= SMouseReleased;
        }

        private void SliderB_MouseMove(object sender, MouseEventArgs e)
        {
            // Acts only during a drag armed by SliderB_MouseLeftButtonDown.
            if (_isBPressed == true)
            {
                // Try to get Canvas that stores control template
                if (_templateCanvasB == null)
                {
                    // When no Canvas ancestor is found the move is ignored and the lookup is
                    // retried on the next move.
                    _templateCanvasB = MyHelper.FindParent<Canvas>(e.Source as Ellipse);
                    if (_templateCanvasB == null) return;
                }
                // The pointer position is taken relative to the cached template canvas, which
                // GetAngleSL turns into an angle.
                Point position = e.GetPosition(_templateCanvasB);
                // Removing before adding keeps a single BMouseReleased subscription however many
                // move events arrive.
                MouseHook.OnMouseUp -= BMouseReleased;
                MouseHook.OnMouseUp += BMouseReleased;
                // Calculate Angle
                double angle = MyHelper.GetAngleSL(position, 59);
                // Calculate Knob Value from Angle
                sRoundBright.Value = (sRoundBright.Maximum - sRoundBright.Minimum) * angle / 3.839724354387525;
                // The line above scales the angle so that an angle equal to 3.839724354387525
                // gives Maximum minus Minimum; Minimum is not added back.
                Hvalue = (int)Math.Round(knob.Value, 0);  
                doubleH = Hvalue;
                Lvalue = (sRoundBright.Value / 100);
                Math.Round(Lvalue, 2);
                
                newColor = ConvertHSLtoRGB(doubleH, Svalue, Lvalue);

                
               

                iColor = Convert.ToUInt32(newColor, 16);
                // bPressed is true to mark an update made during a drag; SliderB_MouseLeftButtonUp
                // follows with false.
                myFunc(newColor, iCurrZone, true, false);

            }
        }

        private void SliderS_MouseMove(object sender, MouseEventArgs e)
        {
            
            // Only during a drag armed by SliderS_MouseLeftButtonDown; it recomputes the color
            // from the knob, the brightness slider and Svalue.
            if (_isSPressed == true)
            {
                // Try to get Canvas that stores control template
                if (_templateCanvasS == null)
                {
                    // Same cached lookup as for the other sliders; a missing canvas ends this move
                    // without changes.
                    _templateCanvasS = MyHelper.FindParent<Canvas>(e.Source as Ellipse);
                    if (_templateCanvasS == null) return;
                }
                Point position = e.GetPosition(_templateCanvasS);
                // Removing before adding keeps exactly one SMouseReleased subscription for the
                // drag.
                MouseHook.OnMouseUp -= SMouseReleased;
                MouseHook.OnMouseUp += SMouseReleased;
                // Calculate Angle
                double angle = MyHelper.GetAngleSatu(position, 59);
                Hvalue = (int)Math.Round(knob.Value, 0);
                doubleH = Hvalue;
                strBright = sRoundBright.Value.ToString();
                double myBright = Convert.ToDouble(strBright);
                Lvalue = (myBright / 100);
                Math.Round(Lvalue, 2);
                newColor = ConvertHSLtoRGB(doubleH, Svalue, Lvalue);
                myFunc(newColor, iCurrZone, true, false);
                

                // The gradient is left alone only when saturation is 1.0 and both brightness and
                // hue are 0.
                if (Svalue != 1.0 || Lvalue != 0 || Hvalue != 0)
                {
                    linearGradientBrush.GradientStops[1].Color = (Color)ColorConverter.ConvertFromString("#FF" + newColor);
                }
            }
        }

        private void Ellipse_MouseMove(object sender, MouseEventArgs e)
        {
            // Only during a drag armed by Ellipse_MouseLeftButtonDown.
            if (_isPressed == true)
            {
                // Try to get Canvas that stores control template
                if (_templateCanvas == null)
                {
                    _templateCanvas = MyHelper.FindParent<Canvas>(e.Source as Ellipse);
                    if (_templateCanvas == null) return;
                }
                Point position = e.GetPosition(_templateCanvas);
                // Removing before adding keeps exactly one MouseReleased subscription for the
                // drag.
                MouseHook.OnMouseUp -= MouseReleased;
                MouseHook.OnMouseUp += MouseReleased;
                // Calculate Angle
                double angle = MyHelper.GetAngleNew(position, 105);
                // Calculate Knob Value from Angle
                knob.Value = (knob.Maximum - knob.Minimum) * angle / (2 * Math.PI);
                // The line above maps a full turn of 2π radians onto the knob's range, so with a
                // 0..360 range an angle of π gives 180.
                Hvalue = (int)Math.Round(knob.Value, 0);
                doubleH = Hvalue;
                strBright = sRoundBright.Value.ToString();
                double myBright = Convert.ToDouble(strBright);
                Lvalue = (myBright / 100);
                Math.Round(Lvalue, 2);
                newColor = ConvertHSLtoRGB(doubleH, Svalue, Lvalue);
                // The slider gradient follows the hue while dragging; the caller is told only on
                // button up.
                linearGradientBrush.GradientStops[1].Color = (Color)ColorConverter.ConvertFromString("#FF" + newColor);
                iColor = Convert.ToUInt32(newColor, 16);
            }
            
            
        }
        #endregion
        #region Convert RGB HSL functions
        /// <summary>
        /// Standard HSL to RGB: H in degrees 0..360, S and L as 0..1 fractions. C is the chroma, X
        /// the second-largest channel and m the amount added to every channel to reach the
        /// lightness.
        /// </summary>
        private string ConvertHSLtoRGB(double H, double S, double L)
        {
            double C = (1 - Math.Abs((2 * L) - 1)) * S;
            double X = C * (1 - Math.Abs(((H / 60) % 2) - 1));
            double m = L - (C/2);

            // Picks the 60-degree sector; at a shared boundary such as 60 both sectors give the
            // same channels, so the first match is used. For H outside 0..360 no branch runs and
            // the previous call's tmp values remain.
            if (0.0 <= H && H <= 60.0)
            {
                tmpR = C;
                tmpG = X;
                tmpB = 0.0;
            }

            else if (60.0 <= H && H <= 120.0)
            {
                tmpR = X;
                tmpG = C;
                tmpB = 0.0;
            }

            else if (120.0 <= H && H <= 180.0)
            {
                tmpR = 0.0;
                tmpG = C;
                tmpB = X;
            }

            else if (180.0 <= H && H <= 240.0)
            {
                tmpR = 0.0;
                tmpG = X;
                tmpB = C;
            }

            else if (240.0 <= H && H <= 300.0)
            {
                tmpR = X;
                tmpG = 0.0;
                tmpB = C;
            }

            else if (300.0 <= H && H <= 360.0)
            {
                tmpR = C;
                tmpG = 0.0;
                tmpB = X;
            }

            // Adds m back and scales to 0..255. For H 120, S 1, L 0.5: C is 1, X is 0, m is 0, so
            // the result is "00FF00".
            rgbR = ( (int)Math.Round((tmpR + m) * 255, 0));
            rgbG = ((int)Math.Round((tmpG + m) * 255, 0));
            rgbB = ((int)Math.Round((tmpB + m) * 255, 0));

            
            // Two uppercase hex digits per channel, RRGGBB, the format the rest of the class
            // parses with base 16.
            return String.Format("{0:X2}{1:X2}{2:X2}", rgbR, rgbG, rgbB);
        }

        /// <summary>
        /// Converts 0..255 channels to HSL and pushes the result into the controls. For 255, 128,
        /// 0: Cmax 1, Cmin 0, delta 1, H 30, L 50 and S 100.
        /// </summary>
        private void ConvertRGBtoHSL(double R, double G, double B)
        {
                  
            tmpR = R / 255;
            tmpG = G / 255;
            tmpB = B / 255;
            //variables
            double Cmax = Math.Max(Math.Max(tmpR, tmpG), tmpB);
            double Cmin = Math.Min(Math.Min(tmpR, tmpG), tmpB);
            double delta = Cmax - Cmin;

            // Hue depends on which channel is largest; a negative result from the red branch wraps
            // by adding 360.
            if (Cmax == tmpR)
            {
                H = 60.0 * (((tmpG - tmpB) / delta));

                if (H < 0)
                { H += 360.0; }
            }

            else if (Cmax == tmpG)
            { H = 60.0 * ( ((tmpB - tmpR) / delta) + 2.0); }

            else if (Cmax == tmpB)
            { H = 60.0 * (((tmpR - tmpG) / delta) + 4.0); }

            //calc lightness
            L = (Cmax + Cmin) / 2.0;

            //calc saturation
            if (delta == 0)
            {
                // With no spread between channels the color is gray and saturation is 0.
                S = 0;
            }
            else if (L >= .5)
            {
                S = delta / (2.0 - Cmax - Cmin);
            }
            else if (L < .5)
            {
                S = delta / (Cmax + Cmin);
            }

            // S and L are scaled to 0..100 to match the brightness slider's scale.
            S *= 100;
            L *= 100;
            H = (int)Math.Round(H, 0);
            // Brightness is always set; the hue knob is skipped at 0 and 100, where the color is
            // black or white and any hue gives the same RGB.
            sRoundBright.Value = (int)Math.Round(L, 0);
            if (sRoundBright.Value != 0.0 && sRoundBright.Value != 100.0 )
            { knob.Value = (int)Math.Round(H, 0); }
        }

        #endregion
        #region Delegate
        /// <summary>
        /// Callback signature: P is the RRGGBB string, zone the button index, bPressed true for
        /// updates during a drag, bAll true for the apply-all action.
        /// </summary>
        public delegate void ColorValueChanged(String P, int zone, bool bPressed, bool bAll);
        #endregion
    }
}

/*
 * Turns one rune property, a pair of properties to compare, or a suit bonus into display-ready
 * strings and flags that FuWenPropUI.SetData applies to one row. Each of the three constructors
 * fills a different subset of fields. m_normalMode picks between the text layout and the slider
 * layout, and m_showPropValue and m_showUpDown control which parts of the text layout appear.
 * Values are formatted with "####", which rounds to whole numbers and turns zero into an empty
 * string, and names and values carry bracketed hex colour tags for the labels.
 */
using static GameClient;
public class FuWenPropData
{
    public string m_propIcon;
    public string m_propName;
    public string m_propValue;
    public string m_upDownValue;
    public string m_upDown;
    public bool m_showPropValue;
    public bool m_showUpDown;
    public RuneProp m_propData;

    /// <summary>
    /// True selects the text row in FuWenPropUI and false selects the slider; the comparison and
    /// suit constructors always set it to true.
    /// </summary>
    public bool m_normalMode;
    public float m_value;
    public string m_progressValue;
    public int m_propIndex;

    /// <summary>
    /// A null prop or a missing icon map leaves every field at its default, which includes a false
    /// m_normalMode.
    /// </summary>
    public FuWenPropData(RuneProp prop, bool normalMode, int color=0, int level=0)
    {
        if (prop == null)
        {
            return;
        }

        m_propIndex = prop.prop_index_;
        string propString = GameClient.game_client_.getPropName(prop.prop_index_);
        TGPropIconDataMap map = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();

        if (map == null)
        {
            return;
        }

        TGPropIconData data = map.GetPropIconData(propString);
        if(data != null)
        {
            m_propIcon = data.m_icon;
        }

        m_propName = "[85d8ff]" + TGLocalDataManager.GetLocalDataMap<LanguageMap>().Translate(propString) + ":";

        m_normalMode = normalMode;
        if (m_normalMode)
        { 
            // op_type_ 0 is a flat bonus and 1 is a percentage stored in hundredths: value_ 2500
            // is shown as "+25%".
            if (prop.op_type_ == 0)
            {
                m_propValue = string.Format("[85d8ff]+{0}", prop.value_.ToString("####"));
            }
            else if (prop.op_type_ == 1)
            {
                m_propValue = string.Format("[85d8ff]+{0}%", (prop.value_ * 1.0f / 100.0f).ToString("####"));
            }

            m_showPropValue = true;
            m_showUpDown = false;
        }
        else
        {
            m_value = 0;
            m_progressValue = string.Empty;

            float minValue = 0;
            float maxValue = 0;

            // Slider mode looks up the base roll range for this colour and property; with no range
            // the bar stays at 0 with empty text.
            bool rangeExist = GameClient.game_client_.getRunePropRange(color,prop.prop_index_, ref minValue, ref maxValue);

            

            if (rangeExist)
            {
                // The range is multiplied by each strengthening factor from level 0 up to and
                // including level: a max of 100 with factor 1.1 at levels 0 and 1 and level 1
                // becomes 121.
                for (int i = 0; i <= level; ++i)
                {
                    GameClient.SFuwenStrengthenData data2 = GameClient.game_client_.getRuneStrengthenData(i);
                    if (data2 != null)
                    {
                        minValue = minValue * data2.improve_factor_;
                        maxValue = maxValue * data2.improve_factor_;
                    }
                }

                m_value = 1.0f;
                // A degenerate range, where min is at least max, shows a full bar with the scaled
                // minimum as the denominator.
                if (minValue >= maxValue)
                {
                    m_value = 1.0f;
                    m_progressValue = string.Format("{0}/{1}", prop.value_.ToString("####"), minValue.ToString("####"));
                }
                else
                {
                    if (maxValue != 0)
                    {
                        // Fill ratio from the rounded values: value 60.4 against max 121 gives
                        // 60/121, about 0.50.
                        m_value = UnityEngine.Mathf.Round(prop.value_) / UnityEngine.Mathf.Round(maxValue);
                    }

                    m_progressValue = string.Format("{0}/{1}", prop.value_.ToString("####"), maxValue.ToString("####"));
                }
            }
        }
    }

    /// <summary>
    /// Comparison row for two props, for example a candidate and the one it would replace; either
    /// may be null, but not both.
    /// </summary>
    public FuWenPropData(RuneProp prop, RuneProp compareProp)
    {
        if (prop == null && compareProp == null)
        {
            return;
        }

        RuneProp commonProp = prop == null ? compareProp : prop;

        string propString = GameClient.game_client_.getPropName(commonProp.prop_index_);
        TGPropIconDataMap map = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
        TGPropIconData data = map.GetPropIconData(propString);
        if (data != null)
        {
            m_propIcon = data.m_icon;
        }

        m_propName = "[85d8ff]" + TGLocalDataManager.GetLocalDataMap<LanguageMap>().Translate(propString) + ":";

        if (commonProp.op_type_ == 0)
        {
            m_propValue = string.Format("[85d8ff]+{0:####}", commonProp.value_);
        }
        else if (commonProp.op_type_ == 1)
        {
            m_propValue = string.Format("[85d8ff]+{0}%", (commonProp.value_ * 1.0f / 100.0f).ToString("####"));
        }

        m_showPropValue = false;
        m_showUpDown = true;

        if (prop != null && compareProp != null)
        {
            // A positive delta gets the rising sprite in green, and zero or negative gets the drop
            // sprite in red, showing the absolute size.
            float delta = prop.value_ - compareProp.value_;

            bool rising = delta > 0;
            m_upDown = rising ? "rising icon" : "Drop the icon";

            string color = rising ? "[2dff46]" : "[ff0000]";

            string val = UnityEngine.Mathf.Abs(delta).ToString("####");

            // A delta that rounds to zero formats as an empty string, so the arrow sprite is
            // cleared and only the colour tag remains.
            m_upDown = (val == "0.00" || val == string.Empty) ? string.Empty : m_upDown;

            m_upDownValue = color + val;
        }
        else if (prop != null)
        {
            // With only prop present, its whole value is shown as a gain.
            float delta = prop.value_;

            bool rising = true;
            m_upDown = rising ? "rising icon" : "Drop the icon";

            string color = rising ? "[2dff46]" : "[ff0000]";

            string val = delta.ToString("####");

            m_upDownValue = color + val;
        }
        else if (compareProp != null)
        {
            // With only compareProp present, its whole value is shown as a loss.
            float delta = compareProp.value_;

            bool rising = false;
            m_upDown = rising ? "rising icon" : "Drop the icon";

            string color = rising ? "[2dff46]" : "[ff0000]";

            string val = delta.ToString("####");

            m_upDownValue = color + val;
        }

        m_normalMode = true;
    }

    /// <summary>
    /// Suit bonus row; the config map is read before the null check on suitData.
    /// </summary>
    public FuWenPropData(GameClient.SFuwenSuitData suitData, int count, bool showUpDown = false)
    {
        FuWenSysConfigDataMap map = TGLocalDataManager.GetLocalDataMap<FuWenSysConfigDataMap>();

        if (suitData == null)
        {
            return;
        }

        FuWenSysConfigData fuWenSysConfigData = map.GetFuWenSysConfigData(FuWenPropType.Suit, suitData.suit_id_);
        // The bonus is drawn in the active colour once count reaches need_num_; with 2 of 4 pieces
        // it stays in the default colour and shows "(2/4)".
        string color = count >= suitData.need_num_ ? "[5aff7d]" : "[85d8ff]";
        if (fuWenSysConfigData != null)
        {
            m_propIcon = fuWenSysConfigData.m_icon;
            m_propName = color + fuWenSysConfigData.m_name + ":";
        }

        string suitTip = string.Format("({0}/{1})", count, suitData.need_num_);
        if (suitData.prop_op_type_ == 0)
        {
            m_propValue = color + string.Format("+{0} {1}", (suitData.prop_value_).ToString("####"), suitTip);
        }
        else if (suitData.prop_op_type_ == 1)
        {
            // Percentage suit values are divided by 100 before formatting, like op type 1 above.
            m_propValue = color + string.Format("+{0}% {1}", (suitData.prop_value_ / 100).ToString("####"),suitTip);
        }

        m_showPropValue = true;
        m_showUpDown = showUpDown;

        if (showUpDown)
        {
            m_upDown = "compare the icon";
            m_upDownValue = string.Empty;
        }

        m_normalMode = true;
    }

}

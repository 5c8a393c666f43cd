#pragma warning disable 1591

namespace WelbeTix.WelbeTix_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> OtherProviders
        {
            get
            {
                if (_otherProviders == null)
                {
                    global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> otherProviders = new global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider>();
                    global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider xamlControlsXamlMetaDataProvider = new global::Microsoft.UI.Xaml.XamlTypeInfo.XamlControlsXamlMetaDataProvider();
                    otherProviders.Add(xamlControlsXamlMetaDataProvider);
                    _otherProviders = otherProviders;
                }
                return _otherProviders;
            }
        }
        private global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForName(string typeName)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType returnIfNotConstructible = null;

            foreach (global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider xmp in OtherProviders)
            {
                xamlType = xmp.GetXamlType(typeName);
                if (xamlType != null)
                {
                    if (xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                    returnIfNotConstructible = xamlType;
                }
            }
            return returnIfNotConstructible;
        }

        private global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForType(global::System.Type type)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType returnIfNotConstructible = null;

            foreach (global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider xmp in OtherProviders)
            {
                xamlType = xmp.GetXamlType(type);
                if (xamlType != null)
                {
                    if (xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                    returnIfNotConstructible = xamlType;
                }
            }
            return returnIfNotConstructible;
        }
        private object get_0_XamlControlsResources_UseCompactResources(object instance){
            global::Microsoft.UI.Xaml.Controls.XamlControlsResources that = (global::Microsoft.UI.Xaml.Controls.XamlControlsResources)instance;
            return that.UseCompactResources;
        }

        private void set_0_XamlControlsResources_UseCompactResources(object instance, object Value){
            global::Microsoft.UI.Xaml.Controls.XamlControlsResources that = (global::Microsoft.UI.Xaml.Controls.XamlControlsResources)instance;
            that.UseCompactResources = (bool)Value;
        }
        private object get_1_NetworkQualityControl_Quality(object instance){
            global::WelbeTix.Controls.NetworkQualityControl that = (global::WelbeTix.Controls.NetworkQualityControl)instance;
            return that.Quality;
        }

        private void set_1_NetworkQualityControl_Quality(object instance, object Value){
            global::WelbeTix.Controls.NetworkQualityControl that = (global::WelbeTix.Controls.NetworkQualityControl)instance;
            that.Quality = (int)Value;
        }
        private object get_2_ActiveCallControl_OtherPartyName(object instance){
            global::WelbeTix.Controls.ActiveCallControl that = (global::WelbeTix.Controls.ActiveCallControl)instance;
            return that.OtherPartyName;
        }

        private void set_2_ActiveCallControl_OtherPartyName(object instance, object Value){
            global::WelbeTix.Controls.ActiveCallControl that = (global::WelbeTix.Controls.ActiveCallControl)instance;
            that.OtherPartyName = (string)Value;
        }
        private object get_3_ActiveCallControl_Status(object instance){
            global::WelbeTix.Controls.ActiveCallControl that = (global::WelbeTix.Controls.ActiveCallControl)instance;
            return that.Status;
        }

        private void set_3_ActiveCallControl_Status(object instance, object Value){
            global::WelbeTix.Controls.ActiveCallControl that = (global::WelbeTix.Controls.ActiveCallControl)instance;
            that.Status = (string)Value;
        }

        private void set_4_ActiveCallControl_Error(object instance, object Value){
            global::WelbeTix.Controls.ActiveCallControl that = (global::WelbeTix.Controls.ActiveCallControl)instance;
            that.Error = (bool)Value;
        }
        private object get_5_ActiveCallControl_Tariff(object instance){
            global::WelbeTix.Controls.ActiveCallControl that = (global::WelbeTix.Controls.ActiveCallControl)instance;
            return that.Tariff;
        }

        private void set_5_ActiveCallControl_Tariff(object instance, object Value){
            global::WelbeTix.Controls.ActiveCallControl that = (global::WelbeTix.Controls.ActiveCallControl)instance;
            that.Tariff = (string)Value;
        }

        private void set_6_ActiveCallControl_Quality(object instance, object Value){
            global::WelbeTix.Controls.ActiveCallControl that = (global::WelbeTix.Controls.ActiveCallControl)instance;
            that.Quality = (int)Value;
        }
        private object get_7_SimpleTile_Title(object instance){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            return that.Title;
        }

        private void set_7_SimpleTile_Title(object instance, object Value){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            that.Title = (string)Value;
        }
        private object get_8_SimpleTile_ImageMargin(object instance){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            return that.ImageMargin;
        }

        private void set_8_SimpleTile_ImageMargin(object instance, object Value){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            that.ImageMargin = (string)Value;
        }
        private object get_9_SimpleTile_TextMargin(object instance){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            return that.TextMargin;
        }

        private void set_9_SimpleTile_TextMargin(object instance, object Value){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            that.TextMargin = (string)Value;
        }
        private object get_10_SimpleTile_BottomLineVisibility(object instance){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            return that.BottomLineVisibility;
        }

        private void set_10_SimpleTile_BottomLineVisibility(object instance, object Value){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            that.BottomLineVisibility = (global::Microsoft.UI.Xaml.Visibility)Value;
        }
        private object get_11_SimpleTile_HorizontalTextAlignment(object instance){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            return that.HorizontalTextAlignment;
        }

        private void set_11_SimpleTile_HorizontalTextAlignment(object instance, object Value){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            that.HorizontalTextAlignment = (global::Microsoft.UI.Xaml.HorizontalAlignment)Value;
        }
        private object get_12_SimpleTile_VerticalTextAlignment(object instance){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            return that.VerticalTextAlignment;
        }

        private void set_12_SimpleTile_VerticalTextAlignment(object instance, object Value){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            that.VerticalTextAlignment = (global::Microsoft.UI.Xaml.VerticalAlignment)Value;
        }
        private object get_13_SimpleTile_TitleSize(object instance){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            return that.TitleSize;
        }

        private void set_13_SimpleTile_TitleSize(object instance, object Value){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            that.TitleSize = (double)Value;
        }
        private object get_14_SimpleTile_TextWrapping(object instance){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            return that.TextWrapping;
        }

        private void set_14_SimpleTile_TextWrapping(object instance, object Value){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            that.TextWrapping = (global::Microsoft.UI.Xaml.TextWrapping)Value;
        }
        private object get_15_SimpleTile_ImageSource(object instance){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            return that.ImageSource;
        }

        private void set_15_SimpleTile_ImageSource(object instance, object Value){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            that.ImageSource = (global::Microsoft.UI.Xaml.Media.ImageSource)Value;
        }
        private object get_16_SimpleTile_InvertedImageSource(object instance){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            return that.InvertedImageSource;
        }

        private void set_16_SimpleTile_InvertedImageSource(object instance, object Value){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            that.InvertedImageSource = (global::Microsoft.UI.Xaml.Media.ImageSource)Value;
        }
        private object get_17_SimpleTile_ImageStretch(object instance){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            return that.ImageStretch;
        }

        private void set_17_SimpleTile_ImageStretch(object instance, object Value){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            that.ImageStretch = (global::Microsoft.UI.Xaml.Media.Stretch)Value;
        }
        private object get_18_SimpleTile_ImageSize(object instance){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            return that.ImageSize;
        }

        private void set_18_SimpleTile_ImageSize(object instance, object Value){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            that.ImageSize = (double)Value;
        }
        private object get_19_SimpleTile_IconGlyph(object instance){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            return that.IconGlyph;
        }

        private void set_19_SimpleTile_IconGlyph(object instance, object Value){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            that.IconGlyph = (string)Value;
        }
        private object get_20_SimpleTile_IconGlyphInverted(object instance){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            return that.IconGlyphInverted;
        }

        private void set_20_SimpleTile_IconGlyphInverted(object instance, object Value){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            that.IconGlyphInverted = (string)Value;
        }
        private object get_21_SimpleTile_IconGlyphSize(object instance){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            return that.IconGlyphSize;
        }

        private void set_21_SimpleTile_IconGlyphSize(object instance, object Value){
            global::WelbeTix.Code.SimpleTile that = (global::WelbeTix.Code.SimpleTile)instance;
            that.IconGlyphSize = (double)Value;
        }
        private object get_22_ToggleTile_ImageSource(object instance){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            return that.ImageSource;
        }

        private void set_22_ToggleTile_ImageSource(object instance, object Value){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            that.ImageSource = (global::Microsoft.UI.Xaml.Media.ImageSource)Value;
        }
        private object get_23_ToggleTile_InvertedImageSource(object instance){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            return that.InvertedImageSource;
        }

        private void set_23_ToggleTile_InvertedImageSource(object instance, object Value){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            that.InvertedImageSource = (global::Microsoft.UI.Xaml.Media.ImageSource)Value;
        }
        private object get_24_ToggleTile_TextMargin(object instance){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            return that.TextMargin;
        }

        private void set_24_ToggleTile_TextMargin(object instance, object Value){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            that.TextMargin = (string)Value;
        }
        private object get_25_ToggleTile_BottomLineVisibility(object instance){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            return that.BottomLineVisibility;
        }

        private void set_25_ToggleTile_BottomLineVisibility(object instance, object Value){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            that.BottomLineVisibility = (global::Microsoft.UI.Xaml.Visibility)Value;
        }
        private object get_26_ToggleTile_ImageMargin(object instance){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            return that.ImageMargin;
        }

        private void set_26_ToggleTile_ImageMargin(object instance, object Value){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            that.ImageMargin = (string)Value;
        }
        private object get_27_ToggleTile_Title(object instance){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            return that.Title;
        }

        private void set_27_ToggleTile_Title(object instance, object Value){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            that.Title = (string)Value;
        }
        private object get_28_ToggleTile_TitleSize(object instance){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            return that.TitleSize;
        }

        private void set_28_ToggleTile_TitleSize(object instance, object Value){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            that.TitleSize = (double)Value;
        }
        private object get_29_ToggleTile_TextWrapping(object instance){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            return that.TextWrapping;
        }

        private void set_29_ToggleTile_TextWrapping(object instance, object Value){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            that.TextWrapping = (global::Microsoft.UI.Xaml.TextWrapping)Value;
        }
        private object get_30_ToggleTile_ImageStretch(object instance){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            return that.ImageStretch;
        }

        private void set_30_ToggleTile_ImageStretch(object instance, object Value){
            global::WelbeTix.Code.ToggleTile that = (global::WelbeTix.Code.ToggleTile)instance;
            that.ImageStretch = (global::Microsoft.UI.Xaml.Media.Stretch)Value;
        }
        private object get_31_ActiveCallPopupControl_PopupHorizontalOffset(object instance){
            global::WelbeTix.Controls.ActiveCallPopupControl that = (global::WelbeTix.Controls.ActiveCallPopupControl)instance;
            return that.PopupHorizontalOffset;
        }

        private void set_32_ActiveCallPopupControl_Error(object instance, object Value){
            global::WelbeTix.Controls.ActiveCallPopupControl that = (global::WelbeTix.Controls.ActiveCallPopupControl)instance;
            that.Error = (bool)Value;
        }

        private void set_33_CallBackControl_ANr(object instance, object Value){
            global::WelbeTix.Controls.CallBackControl that = (global::WelbeTix.Controls.CallBackControl)instance;
            that.ANr = (string)Value;
        }

        private void set_34_CallBackControl_CallStateASide(object instance, object Value){
            global::WelbeTix.Controls.CallBackControl that = (global::WelbeTix.Controls.CallBackControl)instance;
            that.CallStateASide = (string)Value;
        }

        private void set_35_CallBackControl_ChargeInfoASide(object instance, object Value){
            global::WelbeTix.Controls.CallBackControl that = (global::WelbeTix.Controls.CallBackControl)instance;
            that.ChargeInfoASide = (string)Value;
        }

        private void set_36_CallBackControl_BNr(object instance, object Value){
            global::WelbeTix.Controls.CallBackControl that = (global::WelbeTix.Controls.CallBackControl)instance;
            that.BNr = (string)Value;
        }

        private void set_37_CallBackControl_CallStateBSide(object instance, object Value){
            global::WelbeTix.Controls.CallBackControl that = (global::WelbeTix.Controls.CallBackControl)instance;
            that.CallStateBSide = (string)Value;
        }

        private void set_38_CallBackControl_ChargeInfoBSide(object instance, object Value){
            global::WelbeTix.Controls.CallBackControl that = (global::WelbeTix.Controls.CallBackControl)instance;
            that.ChargeInfoBSide = (string)Value;
        }
        private object get_39_CallBackControl_Status(object instance){
            global::WelbeTix.Controls.CallBackControl that = (global::WelbeTix.Controls.CallBackControl)instance;
            return that.Status;
        }

        private void set_39_CallBackControl_Status(object instance, object Value){
            global::WelbeTix.Controls.CallBackControl that = (global::WelbeTix.Controls.CallBackControl)instance;
            that.Status = (string)Value;
        }

        private void set_40_CallBackControl_Error(object instance, object Value){
            global::WelbeTix.Controls.CallBackControl that = (global::WelbeTix.Controls.CallBackControl)instance;
            that.Error = (bool)Value;
        }
        private object get_41_SimpleTileEx_Title(object instance){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            return that.Title;
        }

        private void set_41_SimpleTileEx_Title(object instance, object Value){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            that.Title = (string)Value;
        }
        private object get_42_SimpleTileEx_SubTitle(object instance){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            return that.SubTitle;
        }

        private void set_42_SimpleTileEx_SubTitle(object instance, object Value){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            that.SubTitle = (string)Value;
        }
        private object get_43_SimpleTileEx_ImageMargin(object instance){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            return that.ImageMargin;
        }

        private void set_43_SimpleTileEx_ImageMargin(object instance, object Value){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            that.ImageMargin = (string)Value;
        }
        private object get_44_SimpleTileEx_TextMargin(object instance){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            return that.TextMargin;
        }

        private void set_44_SimpleTileEx_TextMargin(object instance, object Value){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            that.TextMargin = (string)Value;
        }
        private object get_45_SimpleTileEx_BottomLineVisibility(object instance){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            return that.BottomLineVisibility;
        }

        private void set_45_SimpleTileEx_BottomLineVisibility(object instance, object Value){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            that.BottomLineVisibility = (global::Microsoft.UI.Xaml.Visibility)Value;
        }
        private object get_46_SimpleTileEx_ImageSource(object instance){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            return that.ImageSource;
        }

        private void set_46_SimpleTileEx_ImageSource(object instance, object Value){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            that.ImageSource = (global::Microsoft.UI.Xaml.Media.ImageSource)Value;
        }
        private object get_47_SimpleTileEx_InvertedImageSource(object instance){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            return that.InvertedImageSource;
        }

        private void set_47_SimpleTileEx_InvertedImageSource(object instance, object Value){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            that.InvertedImageSource = (global::Microsoft.UI.Xaml.Media.ImageSource)Value;
        }
        private object get_48_SimpleTileEx_HorizontalTextAlignment(object instance){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            return that.HorizontalTextAlignment;
        }

        private void set_48_SimpleTileEx_HorizontalTextAlignment(object instance, object Value){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            that.HorizontalTextAlignment = (global::Microsoft.UI.Xaml.HorizontalAlignment)Value;
        }
        private object get_49_SimpleTileEx_VerticalTextAlignment(object instance){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            return that.VerticalTextAlignment;
        }

        private void set_49_SimpleTileEx_VerticalTextAlignment(object instance, object Value){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            that.VerticalTextAlignment = (global::Microsoft.UI.Xaml.VerticalAlignment)Value;
        }
        private object get_50_SimpleTileEx_TitleSize(object instance){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            return that.TitleSize;
        }

        private void set_50_SimpleTileEx_TitleSize(object instance, object Value){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            that.TitleSize = (double)Value;
        }
        private object get_51_SimpleTileEx_SubTitleSize(object instance){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            return that.SubTitleSize;
        }

        private void set_51_SimpleTileEx_SubTitleSize(object instance, object Value){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            that.SubTitleSize = (double)Value;
        }
        private object get_52_SimpleTileEx_TextWrapping(object instance){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            return that.TextWrapping;
        }

        private void set_52_SimpleTileEx_TextWrapping(object instance, object Value){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            that.TextWrapping = (global::Microsoft.UI.Xaml.TextWrapping)Value;
        }
        private object get_53_SimpleTileEx_ImageStretch(object instance){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            return that.ImageStretch;
        }

        private void set_53_SimpleTileEx_ImageStretch(object instance, object Value){
            global::WelbeTix.Code.SimpleTileEx that = (global::WelbeTix.Code.SimpleTileEx)instance;
            that.ImageStretch = (global::Microsoft.UI.Xaml.Media.Stretch)Value;
        }
        private object get_54_CallerIdControl_ItemCount(object instance){
            global::WelbeTix.Controls.CallerIdControl that = (global::WelbeTix.Controls.CallerIdControl)instance;
            return that.ItemCount;
        }

        private void set_54_CallerIdControl_ItemCount(object instance, object Value){
            global::WelbeTix.Controls.CallerIdControl that = (global::WelbeTix.Controls.CallerIdControl)instance;
            that.ItemCount = (int)Value;
        }
        private object get_55_CallerIdControl_SelectedIndex(object instance){
            global::WelbeTix.Controls.CallerIdControl that = (global::WelbeTix.Controls.CallerIdControl)instance;
            return that.SelectedIndex;
        }

        private void set_55_CallerIdControl_SelectedIndex(object instance, object Value){
            global::WelbeTix.Controls.CallerIdControl that = (global::WelbeTix.Controls.CallerIdControl)instance;
            that.SelectedIndex = (int)Value;
        }
        private object get_56_CallHistoryControl_SelectedCalls(object instance){
            global::WelbeTix.Controls.CallHistoryControl that = (global::WelbeTix.Controls.CallHistoryControl)instance;
            return that.SelectedCalls;
        }
        private object get_57_CallItem_Call(object instance){
            global::WelbeTix.Controls.CallHistoryControl.CallItem that = (global::WelbeTix.Controls.CallHistoryControl.CallItem)instance;
            return that.Call;
        }

        private void set_57_CallItem_Call(object instance, object Value){
            global::WelbeTix.Controls.CallHistoryControl.CallItem that = (global::WelbeTix.Controls.CallHistoryControl.CallItem)instance;
            that.Call = (global::Dbs.History.Call.Record)Value;
        }
        private object get_58_CallItem_Contact(object instance){
            global::WelbeTix.Controls.CallHistoryControl.CallItem that = (global::WelbeTix.Controls.CallHistoryControl.CallItem)instance;
            return that.Contact;
        }

        private void set_58_CallItem_Contact(object instance, object Value){
            global::WelbeTix.Controls.CallHistoryControl.CallItem that = (global::WelbeTix.Controls.CallHistoryControl.CallItem)instance;
            that.Contact = (global::WelbeTix.Code.Contact)Value;
        }
        private object get_59_CallItem_ContactNameVisibility(object instance){
            global::WelbeTix.Controls.CallHistoryControl.CallItem that = (global::WelbeTix.Controls.CallHistoryControl.CallItem)instance;
            return that.ContactNameVisibility;
        }

        private void set_59_CallItem_ContactNameVisibility(object instance, object Value){
            global::WelbeTix.Controls.CallHistoryControl.CallItem that = (global::WelbeTix.Controls.CallHistoryControl.CallItem)instance;
            that.ContactNameVisibility = (global::Microsoft.UI.Xaml.Visibility)Value;
        }
        private object get_60_CallItem_PhoneNrType(object instance){
            global::WelbeTix.Controls.CallHistoryControl.CallItem that = (global::WelbeTix.Controls.CallHistoryControl.CallItem)instance;
            return that.PhoneNrType;
        }
        private object get_61_CallItem_Image(object instance){
            global::WelbeTix.Controls.CallHistoryControl.CallItem that = (global::WelbeTix.Controls.CallHistoryControl.CallItem)instance;
            return that.Image;
        }
        private object get_62_CallItem_InvertedImage(object instance){
            global::WelbeTix.Controls.CallHistoryControl.CallItem that = (global::WelbeTix.Controls.CallHistoryControl.CallItem)instance;
            return that.InvertedImage;
        }
        private object get_63_CallHistoryControl_IsEmpty(object instance){
            global::WelbeTix.Controls.CallHistoryControl that = (global::WelbeTix.Controls.CallHistoryControl)instance;
            return that.IsEmpty;
        }

        private void set_64_CallHistoryControl_isEmpty(object instance, object Value){
            global::WelbeTix.Controls.CallHistoryControl that = (global::WelbeTix.Controls.CallHistoryControl)instance;
            that.isEmpty = (string)Value;
        }
        private object get_65_CallHistoryControl_ContactNameVisibility(object instance){
            global::WelbeTix.Controls.CallHistoryControl that = (global::WelbeTix.Controls.CallHistoryControl)instance;
            return that.ContactNameVisibility;
        }

        private void set_65_CallHistoryControl_ContactNameVisibility(object instance, object Value){
            global::WelbeTix.Controls.CallHistoryControl that = (global::WelbeTix.Controls.CallHistoryControl)instance;
            that.ContactNameVisibility = (global::Microsoft.UI.Xaml.Visibility)Value;
        }

        private void set_66_CallHistoryControl_Calls(object instance, object Value){
            global::WelbeTix.Controls.CallHistoryControl that = (global::WelbeTix.Controls.CallHistoryControl)instance;
            that.Calls = (global::System.Collections.Generic.List<global::Dbs.History.Call.Record>)Value;
        }
        private object get_67_Record_CallId(object instance){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            return that.CallId;
        }

        private void set_67_Record_CallId(object instance, object Value){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            that.CallId = (int)Value;
        }
        private object get_68_Record_CallStart(object instance){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            return that.CallStart;
        }

        private void set_68_Record_CallStart(object instance, object Value){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            that.CallStart = (global::System.DateTime)Value;
        }
        private object get_69_Record_OtherParty(object instance){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            return that.OtherParty;
        }

        private void set_69_Record_OtherParty(object instance, object Value){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            that.OtherParty = (string)Value;
        }
        private object get_70_Record_OtherPartyId(object instance){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            return that.OtherPartyId;
        }

        private void set_70_Record_OtherPartyId(object instance, object Value){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            that.OtherPartyId = (string)Value;
        }
        private object get_71_Record_OtherPartyType(object instance){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            return that.OtherPartyType;
        }

        private void set_71_Record_OtherPartyType(object instance, object Value){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            that.OtherPartyType = (short)Value;
        }
        private object get_72_Record_CallType(object instance){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            return that.CallType;
        }

        private void set_72_Record_CallType(object instance, object Value){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            that.CallType = (int)Value;
        }
        private object get_73_Record_EndCause(object instance){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            return that.EndCause;
        }

        private void set_73_Record_EndCause(object instance, object Value){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            that.EndCause = (int)Value;
        }
        private object get_74_Record_Duration(object instance){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            return that.Duration;
        }

        private void set_74_Record_Duration(object instance, object Value){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            that.Duration = (uint)Value;
        }
        private object get_75_Record_Charge(object instance){
            global::Dbs.History.Call.Record that = (global::Dbs.History.Call.Record)instance;
            return that.Charge;
        }
    }
}

#pragma warning disable 1591

namespace WelbeTix.WelbeTix_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private global::Microsoft.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            global::Microsoft.UI.Xaml.Markup.XamlUserType userType;
            string typeName = _typeNameTable[typeIndex];
            global::System.Type type = _typeTable[typeIndex];

            switch (typeIndex)
            {
            case 0: // XamlControlsResources
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary") /* BaseType */ );
                userType.Activator = Activate_0_XamlControlsResources;
                userType.StaticInitializer = StaticInitializer_0_XamlControlsResources;
                userType.DictionaryAdd = MapAdd_0_XamlControlsResources;
                userType.AddMemberName("UseCompactResources");
                xamlType = userType;
                break;

            case 1:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 2:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 3:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 4:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 5:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 6: // NetworkQualityControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_6_NetworkQualityControl;
                userType.StaticInitializer = StaticInitializer_6_NetworkQualityControl;
                userType.AddMemberName("Quality");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 7:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 8:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 9: // AudioDeviceControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_9_AudioDeviceControl;
                userType.StaticInitializer = StaticInitializer_9_AudioDeviceControl;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 10: // ActiveCallControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_10_ActiveCallControl;
                userType.StaticInitializer = StaticInitializer_10_ActiveCallControl;
                userType.AddMemberName("OtherPartyName");
                userType.AddMemberName("Status");
                userType.AddMemberName("Error");
                userType.AddMemberName("Tariff");
                userType.AddMemberName("Quality");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 11:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 12: // SimpleTile
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Button") /* BaseType */ );
                userType.Activator = Activate_12_SimpleTile;
                userType.StaticInitializer = StaticInitializer_12_SimpleTile;
                userType.AddMemberName("Title");
                userType.AddMemberName("ImageMargin");
                userType.AddMemberName("TextMargin");
                userType.AddMemberName("BottomLineVisibility");
                userType.AddMemberName("HorizontalTextAlignment");
                userType.AddMemberName("VerticalTextAlignment");
                userType.AddMemberName("TitleSize");
                userType.AddMemberName("TextWrapping");
                userType.AddMemberName("ImageSource");
                userType.AddMemberName("InvertedImageSource");
                userType.AddMemberName("ImageStretch");
                userType.AddMemberName("ImageSize");
                userType.AddMemberName("IconGlyph");
                userType.AddMemberName("IconGlyphInverted");
                userType.AddMemberName("IconGlyphSize");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 13:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 14:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 15:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 16:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 17:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 18:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 19:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 20:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 21: // ToggleTile
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.CheckBox") /* BaseType */ );
                userType.Activator = Activate_21_ToggleTile;
                userType.StaticInitializer = StaticInitializer_21_ToggleTile;
                userType.AddMemberName("ImageSource");
                userType.AddMemberName("InvertedImageSource");
                userType.AddMemberName("TextMargin");
                userType.AddMemberName("BottomLineVisibility");
                userType.AddMemberName("ImageMargin");
                userType.AddMemberName("Title");
                userType.AddMemberName("TitleSize");
                userType.AddMemberName("TextWrapping");
                userType.AddMemberName("ImageStretch");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 22:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 23: // ActiveCallFunctionsControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_23_ActiveCallFunctionsControl;
                userType.StaticInitializer = StaticInitializer_23_ActiveCallFunctionsControl;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 24: // ActiveCallPopupControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_24_ActiveCallPopupControl;
                userType.AddMemberName("PopupHorizontalOffset");
                userType.AddMemberName("Error");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 25: // AudioDeviceSelectionControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_25_AudioDeviceSelectionControl;
                userType.StaticInitializer = StaticInitializer_25_AudioDeviceSelectionControl;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 26: // CallBackControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_26_CallBackControl;
                userType.StaticInitializer = StaticInitializer_26_CallBackControl;
                userType.AddMemberName("ANr");
                userType.AddMemberName("CallStateASide");
                userType.AddMemberName("ChargeInfoASide");
                userType.AddMemberName("BNr");
                userType.AddMemberName("CallStateBSide");
                userType.AddMemberName("ChargeInfoBSide");
                userType.AddMemberName("Status");
                userType.AddMemberName("Error");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 27:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 28: // SimpleTileEx
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Button") /* BaseType */ );
                userType.Activator = Activate_28_SimpleTileEx;
                userType.StaticInitializer = StaticInitializer_28_SimpleTileEx;
                userType.AddMemberName("Title");
                userType.AddMemberName("SubTitle");
                userType.AddMemberName("ImageMargin");
                userType.AddMemberName("TextMargin");
                userType.AddMemberName("BottomLineVisibility");
                userType.AddMemberName("ImageSource");
                userType.AddMemberName("InvertedImageSource");
                userType.AddMemberName("HorizontalTextAlignment");
                userType.AddMemberName("VerticalTextAlignment");
                userType.AddMemberName("TitleSize");
                userType.AddMemberName("SubTitleSize");
                userType.AddMemberName("TextWrapping");
                userType.AddMemberName("ImageStretch");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 29: // LengthToVisibilityConverter
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Object") /* BaseType */ );
                userType.Activator = Activate_29_LengthToVisibilityConverter;
                userType.StaticInitializer = StaticInitializer_29_LengthToVisibilityConverter;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 30: // KeyPadControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_30_KeyPadControl;
                userType.StaticInitializer = StaticInitializer_30_KeyPadControl;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 31: // CallControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_31_CallControl;
                userType.StaticInitializer = StaticInitializer_31_CallControl;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 32: // BooleanToVisibilityConverter
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Object") /* BaseType */ );
                userType.Activator = Activate_32_BooleanToVisibilityConverter;
                userType.StaticInitializer = StaticInitializer_32_BooleanToVisibilityConverter;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 33: // InverseBooleanToVisibilityConverter
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Object") /* BaseType */ );
                userType.Activator = Activate_33_InverseBooleanToVisibilityConverter;
                userType.StaticInitializer = StaticInitializer_33_InverseBooleanToVisibilityConverter;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 34: // CallerIdControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_34_CallerIdControl;
                userType.StaticInitializer = StaticInitializer_34_CallerIdControl;
                userType.AddMemberName("ItemCount");
                userType.AddMemberName("SelectedIndex");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 35:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 36: // CallHistoryControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_36_CallHistoryControl;
                userType.StaticInitializer = StaticInitializer_36_CallHistoryControl;
                userType.AddMemberName("SelectedCalls");
                userType.AddMemberName("IsEmpty");
                userType.AddMemberName("isEmpty");
                userType.AddMemberName("ContactNameVisibility");
                userType.AddMemberName("Calls");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 37: // List
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Object") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_37_List;
                userType.CollectionAdd = VectorAdd_37_List;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 38: // CallItem
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Object") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_38_CallItem;
                userType.AddMemberName("Call");
                userType.AddMemberName("Contact");
                userType.AddMemberName("ContactNameVisibility");
                userType.AddMemberName("PhoneNrType");
                userType.AddMemberName("Image");
                userType.AddMemberName("InvertedImage");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 39: // Record
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Object") /* BaseType */ );
                userType.Activator = Activate_39_Record;
                userType.StaticInitializer = StaticInitializer_39_Record;
                userType.AddMemberName("CallId");
                userType.AddMemberName("CallStart");
                userType.AddMemberName("OtherParty");
                userType.AddMemberName("OtherPartyId");
                userType.AddMemberName("OtherPartyType");
                userType.AddMemberName("CallType");
                userType.AddMemberName("EndCause");
                userType.AddMemberName("Duration");
                userType.AddMemberName("Charge");
                userType.AddMemberName("ANumber");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 40: // Contact
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Object") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_40_Contact;
                userType.SetIsReturnTypeStub();
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 41:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 42: // List
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Object") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_42_List;
                userType.CollectionAdd = VectorAdd_42_List;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 43: // DateTime
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_43_DateTime;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 44: // ValueType
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Object") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_44_ValueType;
                xamlType = userType;
                break;

            case 45:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 46:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 47:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 48: // ContactsControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_48_ContactsControl;
                userType.StaticInitializer = StaticInitializer_48_ContactsControl;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 49: // ContentPopup
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_49_ContentPopup;
                userType.AddMemberName("AutoClose");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 50: // ConversationHistoryControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_50_ConversationHistoryControl;
                userType.StaticInitializer = StaticInitializer_50_ConversationHistoryControl;
                userType.AddMemberName("SelectedConversations");
                userType.AddMemberName("IsEmpty");
                userType.AddMemberName("isEmpty");
                userType.AddMemberName("Conversations");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 51: // List
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Object") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_51_List;
                userType.CollectionAdd = VectorAdd_51_List;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 52: // ConversationItem
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Object") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_52_ConversationItem;
                userType.AddMemberName("LastMessage");
                userType.AddMemberName("Contact");
                userType.AddMemberName("PhoneNrType");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 53: // Record
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Object") /* BaseType */ );
                userType.Activator = Activate_53_Record;
                userType.StaticInitializer = StaticInitializer_53_Record;
                userType.AddMemberName("SmsId");
                userType.AddMemberName("Sent");
                userType.AddMemberName("OtherParty");
                userType.AddMemberName("OtherPartyId");
                userType.AddMemberName("OtherPartyType");
                userType.AddMemberName("CallType");
                userType.AddMemberName("Status");
                userType.AddMemberName("Text");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 54: // WelbeTix.Code.EPhoneNumberType
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_54_EPhoneNumberType;
                userType.AddEnumValue("Mobile", WelbeTix.Code.EPhoneNumberType.Mobile);
                userType.AddEnumValue("Home", WelbeTix.Code.EPhoneNumberType.Home);
                userType.AddEnumValue("Work", WelbeTix.Code.EPhoneNumberType.Work);
                userType.AddEnumValue("Company", WelbeTix.Code.EPhoneNumberType.Company);
                userType.AddEnumValue("Pager", WelbeTix.Code.EPhoneNumberType.Pager);
                userType.AddEnumValue("HomeFax", WelbeTix.Code.EPhoneNumberType.HomeFax);
                userType.AddEnumValue("WorkFax", WelbeTix.Code.EPhoneNumberType.WorkFax);
                userType.AddEnumValue("Voip", WelbeTix.Code.EPhoneNumberType.Voip);
                userType.AddEnumValue("Other", WelbeTix.Code.EPhoneNumberType.Other);
                userType.AddEnumValue("VoipIn", WelbeTix.Code.EPhoneNumberType.VoipIn);
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 55: // Enum
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_55_Enum;
                xamlType = userType;
                break;

            case 56: // List
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Object") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_56_List;
                userType.CollectionAdd = VectorAdd_56_List;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 57:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 58: // CountryPrefixControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_58_CountryPrefixControl;
                userType.StaticInitializer = StaticInitializer_58_CountryPrefixControl;
                userType.AddMemberName("SelectedIsoCode");
                userType.AddMemberName("SelectedCountry");
                userType.AddMemberName("SelectedPrefix");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 59: // KeyControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_59_KeyControl;
                userType.StaticInitializer = StaticInitializer_59_KeyControl;
                userType.AddMemberName("Digit");
                userType.AddMemberName("DigitSize");
                userType.AddMemberName("DigitMargin");
                userType.AddMemberName("Chars");
                userType.AddMemberName("PlayDTMFTones");
                userType.AddMemberName("KeySound");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 60: // Thickness
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_60_Thickness;
                userType.AddMemberName("Left");
                userType.AddMemberName("Top");
                userType.AddMemberName("Right");
                userType.AddMemberName("Bottom");
                xamlType = userType;
                break;

            case 61: // SettingsControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_61_SettingsControl;
                userType.StaticInitializer = StaticInitializer_61_SettingsControl;
                userType.AddMemberName("FocusAllowed");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 62: // MainControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_62_MainControl;
                userType.StaticInitializer = StaticInitializer_62_MainControl;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 63: // NewCallerIdControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_63_NewCallerIdControl;
                userType.StaticInitializer = StaticInitializer_63_NewCallerIdControl;
                userType.AddMemberName("PhoneNr");
                userType.AddMemberName("Prefix");
                userType.AddMemberName("PhoneNrType");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 64: // Vsn.Vccb.Account.Profile.PhoneNrInfo+EPhoneNrType
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_64_EPhoneNrType;
                userType.AddEnumValue("Unspecified", global::Vsn.Vccb.Account.Profile.PhoneNrInfo.EPhoneNrType.Unspecified);
                userType.AddEnumValue("Home", global::Vsn.Vccb.Account.Profile.PhoneNrInfo.EPhoneNrType.Home);
                userType.AddEnumValue("Office", global::Vsn.Vccb.Account.Profile.PhoneNrInfo.EPhoneNrType.Office);
                userType.AddEnumValue("Mobile", global::Vsn.Vccb.Account.Profile.PhoneNrInfo.EPhoneNrType.Mobile);
                userType.AddEnumValue("Voip", global::Vsn.Vccb.Account.Profile.PhoneNrInfo.EPhoneNrType.Voip);
                userType.AddEnumValue("Fax", global::Vsn.Vccb.Account.Profile.PhoneNrInfo.EPhoneNrType.Fax);
                userType.AddEnumValue("VoipIn", global::Vsn.Vccb.Account.Profile.PhoneNrInfo.EPhoneNrType.VoipIn);
                xamlType = userType;
                break;

            case 65: // OkCancelPopupControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_65_OkCancelPopupControl;
                userType.AddMemberName("Title");
                userType.AddMemberName("Message");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 66: // ProtocolAssociationControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_66_ProtocolAssociationControl;
                userType.StaticInitializer = StaticInitializer_66_ProtocolAssociationControl;
                userType.AddMemberName("AssociateSms");
                userType.AddMemberName("AssociateTel");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 67: // RecentlyCalledContactsControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_67_RecentlyCalledContactsControl;
                userType.StaticInitializer = StaticInitializer_67_RecentlyCalledContactsControl;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 68: // SettingsAccountOverviewControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_68_SettingsAccountOverviewControl;
                userType.StaticInitializer = StaticInitializer_68_SettingsAccountOverviewControl;
                userType.AddMemberName("UserName");
                userType.AddMemberName("Provider");
                userType.AddMemberName("CurrentCallerId");
                userType.AddMemberName("AccountBalance");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 69: // SettingsSignInControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_69_SettingsSignInControl;
                userType.StaticInitializer = StaticInitializer_69_SettingsSignInControl;
                userType.AddMemberName("UserPassword");
                userType.AddMemberName("FocusAllowed");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 70: // SmsComposeControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_70_SmsComposeControl;
                userType.StaticInitializer = StaticInitializer_70_SmsComposeControl;
                userType.AddMemberName("Text");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 71: // SmsHistoryControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_71_SmsHistoryControl;
                userType.StaticInitializer = StaticInitializer_71_SmsHistoryControl;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 72: // SmsControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_72_SmsControl;
                userType.StaticInitializer = StaticInitializer_72_SmsControl;
                userType.AddMemberName("IsEmpty");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 73:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 74:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 75: // ProgressBar
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Primitives.RangeBase") /* BaseType */ );
                userType.Activator = Activate_75_ProgressBar;
                userType.StaticInitializer = StaticInitializer_75_ProgressBar;
                userType.AddMemberName("IsIndeterminate");
                userType.AddMemberName("ShowError");
                userType.AddMemberName("ShowPaused");
                userType.AddMemberName("TemplateSettings");
                xamlType = userType;
                break;

            case 76:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 77: // ProgressBarTemplateSettings
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_77_ProgressBarTemplateSettings;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 78:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 79: // VersionChangesControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_79_VersionChangesControl;
                userType.StaticInitializer = StaticInitializer_79_VersionChangesControl;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 80: // AboutControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_80_AboutControl;
                userType.StaticInitializer = StaticInitializer_80_AboutControl;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 81: // FeedbackControl
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl") /* BaseType */ );
                userType.Activator = Activate_81_FeedbackControl;
                userType.StaticInitializer = StaticInitializer_81_FeedbackControl;
                userType.AddMemberName("InputIsValid");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 82: // Microsoft.UI.Xaml.Controls.NavigationView
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl") /* BaseType */ );
                userType.Activator = Activate_82_NavigationView;
                userType.StaticInitializer = StaticInitializer_82_NavigationView;
                userType.AddMemberName("IsBackButtonVisible");
                userType.AddMemberName("IsSettingsVisible");
                userType.AddMemberName("PaneDisplayMode");
                userType.AddMemberName("OpenPaneLength");
                userType.AddMemberName("MenuItems");
                userType.AddMemberName("AlwaysShowHeader");
                userType.AddMemberName("AutoSuggestBox");
                userType.AddMemberName("CompactModeThresholdWidth");
                userType.AddMemberName("CompactPaneLength");
                userType.AddMemberName("ContentOverlay");
                userType.AddMemberName("DisplayMode");
                userType.AddMemberName("ExpandedModeThresholdWidth");
                userType.AddMemberName("FooterMenuItems");
                userType.AddMemberName("FooterMenuItemsSource");
                userType.AddMemberName("Header");
                userType.AddMemberName("HeaderTemplate");
                userType.AddMemberName("IsBackEnabled");
                userType.AddMemberName("IsPaneOpen");
                userType.AddMemberName("IsPaneToggleButtonVisible");
                userType.AddMemberName("IsPaneVisible");
                userType.AddMemberName("IsTitleBarAutoPaddingEnabled");
                userType.AddMemberName("MenuItemContainerStyle");
                userType.AddMemberName("MenuItemContainerStyleSelector");
                userType.AddMemberName("MenuItemTemplate");
                userType.AddMemberName("MenuItemTemplateSelector");
                userType.AddMemberName("MenuItemsSource");
                userType.AddMemberName("OverflowLabelMode");
                userType.AddMemberName("PaneCustomContent");
                userType.AddMemberName("PaneFooter");
                userType.AddMemberName("PaneHeader");
                userType.AddMemberName("PaneTitle");
                userType.AddMemberName("PaneToggleButtonStyle");
                userType.AddMemberName("SelectedItem");
                userType.AddMemberName("SelectionFollowsFocus");
                userType.AddMemberName("SettingsItem");
                userType.AddMemberName("ShoulderNavigationEnabled");
                userType.AddMemberName("TemplateSettings");
                xamlType = userType;
                break;

            case 83: // Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_83_NavigationViewBackButtonVisible;
                userType.AddEnumValue("Collapsed", global::Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible.Collapsed);
                userType.AddEnumValue("Visible", global::Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible.Visible);
                userType.AddEnumValue("Auto", global::Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible.Auto);
                xamlType = userType;
                break;

            case 84: // Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_84_NavigationViewPaneDisplayMode;
                userType.AddEnumValue("Auto", global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.Auto);
                userType.AddEnumValue("Left", global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.Left);
                userType.AddEnumValue("Top", global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.Top);
                userType.AddEnumValue("LeftCompact", global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.LeftCompact);
                userType.AddEnumValue("LeftMinimal", global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.LeftMinimal);
                xamlType = userType;
                break;

            case 85: // IList
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, null /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_85_IList;
                userType.CollectionAdd = VectorAdd_85_IList;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 86:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 87:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 88: // Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_88_NavigationViewDisplayMode;
                userType.AddEnumValue("Minimal", global::Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode.Minimal);
                userType.AddEnumValue("Compact", global::Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode.Compact);
                userType.AddEnumValue("Expanded", global::Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode.Expanded);
                xamlType = userType;
                break;

            case 89:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 90:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 91:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 92:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 93: // Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_93_NavigationViewOverflowLabelMode;
                userType.AddEnumValue("MoreLabel", global::Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode.MoreLabel);
                userType.AddEnumValue("NoLabel", global::Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode.NoLabel);
                xamlType = userType;
                break;

            case 94: // Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_94_NavigationViewSelectionFollowsFocus;
                userType.AddEnumValue("Disabled", global::Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus.Disabled);
                userType.AddEnumValue("Enabled", global::Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus.Enabled);
                xamlType = userType;
                break;

            case 95: // Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_95_NavigationViewShoulderNavigationEnabled;
                userType.AddEnumValue("WhenSelectionFollowsFocus", global::Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled.WhenSelectionFollowsFocus);
                userType.AddEnumValue("Always", global::Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled.Always);
                userType.AddEnumValue("Never", global::Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled.Never);
                xamlType = userType;
                break;

            case 96: // Microsoft.UI.Xaml.Controls.NavigationViewTemplateSettings
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_96_NavigationViewTemplateSettings;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 97: // Microsoft.UI.Xaml.Controls.NavigationViewItem
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItemBase") /* BaseType */ );
                userType.Activator = Activate_97_NavigationViewItem;
                userType.StaticInitializer = StaticInitializer_97_NavigationViewItem;
                userType.AddMemberName("Icon");
                userType.AddMemberName("CompactPaneLength");
                userType.AddMemberName("HasUnrealizedChildren");
                userType.AddMemberName("InfoBadge");
                userType.AddMemberName("IsChildSelected");
                userType.AddMemberName("IsExpanded");
                userType.AddMemberName("MenuItems");
                userType.AddMemberName("MenuItemsSource");
                userType.AddMemberName("SelectsOnInvoked");
                xamlType = userType;
                break;

            case 98: // Microsoft.UI.Xaml.Controls.NavigationViewItemBase
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_98_NavigationViewItemBase;
                userType.AddMemberName("IsSelected");
                xamlType = userType;
                break;

            case 99:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 100: // Microsoft.UI.Xaml.Controls.InfoBadge
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_100_InfoBadge;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 101:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 102: // WelbeTix.MainWindow
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Window") /* BaseType */ );
                userType.Activator = Activate_102_MainWindow;
                userType.StaticInitializer = StaticInitializer_102_MainWindow;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 103:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 104: // WelbeTix.Common.LayoutAwarePageNoGoBack
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page") /* BaseType */ );
                userType.Activator = Activate_104_LayoutAwarePageNoGoBack;
                userType.StaticInitializer = StaticInitializer_104_LayoutAwarePageNoGoBack;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 105:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 106: // WelbeTix.Common.ActiveCallBackPage
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("WelbeTix.Common.LayoutAwarePageNoGoBack") /* BaseType */ );
                userType.Activator = Activate_106_ActiveCallBackPage;
                userType.StaticInitializer = StaticInitializer_106_ActiveCallBackPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 107: // WelbeTix.Common.ActiveCallPage
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("WelbeTix.Common.LayoutAwarePageNoGoBack") /* BaseType */ );
                userType.Activator = Activate_107_ActiveCallPage;
                userType.StaticInitializer = StaticInitializer_107_ActiveCallPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 108: // WelbeTix.Common.LayoutAwarePage
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page") /* BaseType */ );
                userType.Activator = Activate_108_LayoutAwarePage;
                userType.StaticInitializer = StaticInitializer_108_LayoutAwarePage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 109: // WelbeTix.Common.AddCallerIdPage
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("WelbeTix.Common.LayoutAwarePage") /* BaseType */ );
                userType.Activator = Activate_109_AddCallerIdPage;
                userType.StaticInitializer = StaticInitializer_109_AddCallerIdPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 110: // WelbeTix.Common.AudioPage
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("WelbeTix.Common.LayoutAwarePage") /* BaseType */ );
                userType.Activator = Activate_110_AudioPage;
                userType.StaticInitializer = StaticInitializer_110_AudioPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 111: // WelbeTix.Common.CallerIdVerificationInProgressPage
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("WelbeTix.Common.LayoutAwarePage") /* BaseType */ );
                userType.Activator = Activate_111_CallerIdVerificationInProgressPage;
                userType.StaticInitializer = StaticInitializer_111_CallerIdVerificationInProgressPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 112: // WelbeTix.Common.CallerIdVerificationSelectionPage
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("WelbeTix.Common.LayoutAwarePage") /* BaseType */ );
                userType.Activator = Activate_112_CallerIdVerificationSelectionPage;
                userType.StaticInitializer = StaticInitializer_112_CallerIdVerificationSelectionPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 113: // WelbeTix.Common.ContactDetailsPage
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("WelbeTix.Common.LayoutAwarePage") /* BaseType */ );
                userType.Activator = Activate_113_ContactDetailsPage;
                userType.StaticInitializer = StaticInitializer_113_ContactDetailsPage;
                userType.AddMemberName("CurrentContact");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 114: // WelbeTix.Common.DebugPage
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("WelbeTix.Common.LayoutAwarePage") /* BaseType */ );
                userType.Activator = Activate_114_DebugPage;
                userType.StaticInitializer = StaticInitializer_114_DebugPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 115: // WelbeTix.Common.HistoryPage
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("WelbeTix.Common.LayoutAwarePage") /* BaseType */ );
                userType.Activator = Activate_115_HistoryPage;
                userType.StaticInitializer = StaticInitializer_115_HistoryPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 116: // WelbeTix.Common.NonContactDetailsPage
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("WelbeTix.Common.LayoutAwarePage") /* BaseType */ );
                userType.Activator = Activate_116_NonContactDetailsPage;
                userType.StaticInitializer = StaticInitializer_116_NonContactDetailsPage;
                userType.AddMemberName("CurrentContact");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 117: // WelbeTix.Common.OptionsPage
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("WelbeTix.Common.LayoutAwarePage") /* BaseType */ );
                userType.Activator = Activate_117_OptionsPage;
                userType.StaticInitializer = StaticInitializer_117_OptionsPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 118: // WelbeTix.Common.SplashPage
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page") /* BaseType */ );
                userType.Activator = Activate_118_SplashPage;
                userType.StaticInitializer = StaticInitializer_118_SplashPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 119: // WelbeTix.Common.StartPage
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("WelbeTix.Common.LayoutAwarePage") /* BaseType */ );
                userType.Activator = Activate_119_StartPage;
                userType.StaticInitializer = StaticInitializer_119_StartPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 120: // WelbeTix.Common.VersionInfoPage
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("WelbeTix.Common.LayoutAwarePage") /* BaseType */ );
                userType.Activator = Activate_120_VersionInfoPage;
                userType.StaticInitializer = StaticInitializer_120_VersionInfoPage;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 121: // Color
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_121_Color;
                userType.AddMemberName("A");
                userType.AddMemberName("R");
                userType.AddMemberName("G");
                userType.AddMemberName("B");
                xamlType = userType;
                break;

            case 122: // Byte
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType") /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_122_Byte;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 123: // CallStartConverter
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Object") /* BaseType */ );
                userType.Activator = Activate_123_CallStartConverter;
                userType.StaticInitializer = StaticInitializer_123_CallStartConverter;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 124: // DurationConverter
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Object") /* BaseType */ );
                userType.Activator = Activate_124_DurationConverter;
                userType.StaticInitializer = StaticInitializer_124_DurationConverter;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 125: // ItemCountToEmptyLabelVisibilityConverter
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Object") /* BaseType */ );
                userType.Activator = Activate_125_ItemCountToEmptyLabelVisibilityConverter;
                userType.StaticInitializer = StaticInitializer_125_ItemCountToEmptyLabelVisibilityConverter;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 126:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 127:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 128:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 129:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 130:
                xamlType = new global::Microsoft.UI.Xaml.Markup.XamlSystemBaseType(typeName, type);
                break;

            case 131: // TreeViewNode
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject") /* BaseType */ );
                userType.Activator = Activate_131_TreeViewNode;
                userType.StaticInitializer = StaticInitializer_131_TreeViewNode;
                userType.AddMemberName("Children");
                userType.AddMemberName("Content");
                userType.AddMemberName("Depth");
                userType.AddMemberName("HasChildren");
                userType.AddMemberName("HasUnrealizedChildren");
                userType.AddMemberName("IsExpanded");
                userType.AddMemberName("Parent");
                userType.SetIsBindable();
                xamlType = userType;
                break;

            case 132: // IList
                userType = new global::Microsoft.UI.Xaml.Markup.XamlUserType(this, typeName, type, null /* BaseType */ );
                userType.StaticInitializer = StaticInitializer_132_IList;
                userType.CollectionAdd = VectorAdd_132_IList;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;
            }
            return xamlType;
        }
    }
}

#pragma warning restore 1591

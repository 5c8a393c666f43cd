#pragma warning disable 1591
namespace WelbeTix.WelbeTix_XamlTypeInfo
{
    using global::Microsoft.UI.Xaml;
    using global::Microsoft.UI.Xaml.Controls;
    using global::Microsoft.UI.Xaml.Data;
    using global::Microsoft.UI.Xaml.Markup;
    using global::Microsoft.UI.Xaml.Media;
    using global::System;
    using global::System.Collections.Generic;


    internal partial class XamlTypeInfoProvider
    {
        private object Activate_97_NavigationViewItem()
        {
            return new global::Microsoft.UI.Xaml.Controls.NavigationViewItem();
        }

        private object Activate_100_InfoBadge()
        {
            return new global::Microsoft.UI.Xaml.Controls.InfoBadge();
        }

        private object Activate_102_MainWindow()
        {
            return new global::MainWindow();
        }

        private object Activate_104_LayoutAwarePageNoGoBack()
        {
            return new global::WelbeTix.Common.LayoutAwarePageNoGoBack();
        }

        private object Activate_106_ActiveCallBackPage()
        {
            return new global::WelbeTix.Pages.ActiveCallBackPage();
        }

        private object Activate_107_ActiveCallPage()
        {
            return new global::WelbeTix.Pages.ActiveCallPage();
        }

        private object Activate_108_LayoutAwarePage()
        {
            return new global::WelbeTix.Common.LayoutAwarePage();
        }

        private object Activate_109_AddCallerIdPage()
        {
            return new global::WelbeTix.Pages.AddCallerIdPage();
        }

        private object Activate_110_AudioPage()
        {
            return new global::WelbeTix.Pages.AudioPage();
        }

        private object Activate_111_CallerIdVerificationInProgressPage()
        {
            return new global::WelbeTix.Pages.CallerIdVerificationInProgressPage();
        }

        private object Activate_112_CallerIdVerificationSelectionPage()
        {
            return new global::WelbeTix.Pages.CallerIdVerificationSelectionPage();
        }

        private object Activate_113_ContactDetailsPage()
        {
            return new global::WelbeTix.Pages.ContactDetailsPage();
        }

        private object Activate_114_DebugPage()
        {
            return new global::WelbeTix.Pages.DebugPage();
        }

        private object Activate_115_HistoryPage()
        {
            return new global::WelbeTix.Pages.HistoryPage();
        }

        private object Activate_116_NonContactDetailsPage()
        {
            return new global::WelbeTix.Pages.NonContactDetailsPage();
        }

        private object Activate_117_OptionsPage()
        {
            return new global::WelbeTix.Pages.OptionsPage();
        }

        private object Activate_118_SplashPage()
        {
            return new global::WelbeTix.Pages.SplashPage();
        }

        private object Activate_119_StartPage()
        {
            return new global::WelbeTix.Pages.StartPage();
        }

        private object Activate_120_VersionInfoPage()
        {
            return new global::WelbeTix.Pages.VersionInfoPage();
        }

        private object Activate_123_CallStartConverter()
        {
            return new global::WelbeTix.Code.CallStartConverter();
        }

        private object Activate_124_DurationConverter()
        {
            return new global::WelbeTix.Code.DurationConverter();
        }

        private object Activate_125_ItemCountToEmptyLabelVisibilityConverter()
        {
            return new global::WelbeTix.Code.ItemCountToEmptyLabelVisibilityConverter();
        }

        private object Activate_131_TreeViewNode()
        {
            return new global::Microsoft.UI.Xaml.Controls.TreeViewNode();
        }

        private void StaticInitializer_0_XamlControlsResources()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.XamlControlsResources).TypeHandle);
        }

        private void StaticInitializer_6_NetworkQualityControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.NetworkQualityControl).TypeHandle);
        }

        private void StaticInitializer_9_AudioDeviceControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.AudioDeviceControl).TypeHandle);
        }

        private void StaticInitializer_10_ActiveCallControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.ActiveCallControl).TypeHandle);
        }

        private void StaticInitializer_12_SimpleTile()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Code.SimpleTile).TypeHandle);
        }

        private void StaticInitializer_21_ToggleTile()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Code.ToggleTile).TypeHandle);
        }

        private void StaticInitializer_23_ActiveCallFunctionsControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.ActiveCallFunctionsControl).TypeHandle);
        }

        private void StaticInitializer_24_ActiveCallPopupControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.ActiveCallPopupControl).TypeHandle);
        }

        private void StaticInitializer_25_AudioDeviceSelectionControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.AudioDeviceSelectionControl).TypeHandle);
        }

        private void StaticInitializer_26_CallBackControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.CallBackControl).TypeHandle);
        }

        private void StaticInitializer_28_SimpleTileEx()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Code.SimpleTileEx).TypeHandle);
        }

        private void StaticInitializer_29_LengthToVisibilityConverter()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.LengthToVisibilityConverter).TypeHandle);
        }

        private void StaticInitializer_30_KeyPadControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.KeyPadControl).TypeHandle);
        }

        private void StaticInitializer_31_CallControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.CallControl).TypeHandle);
        }

        private void StaticInitializer_32_BooleanToVisibilityConverter()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Code.BooleanToVisibilityConverter).TypeHandle);
        }

        private void StaticInitializer_33_InverseBooleanToVisibilityConverter()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Code.InverseBooleanToVisibilityConverter).TypeHandle);
        }

        private void StaticInitializer_34_CallerIdControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.CallerIdControl).TypeHandle);
        }

        private void StaticInitializer_36_CallHistoryControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.CallHistoryControl).TypeHandle);
        }

        private void StaticInitializer_37_List()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.List<global::WelbeTix.Controls.CallHistoryControl.CallItem>).TypeHandle);
        }

        private void StaticInitializer_38_CallItem()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.CallHistoryControl.CallItem).TypeHandle);
        }

        private void StaticInitializer_39_Record()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Dbs.History.Call.Record).TypeHandle);
        }

        private void StaticInitializer_40_Contact()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Code.Contact).TypeHandle);
        }

        private void StaticInitializer_42_List()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.List<global::Dbs.History.Call.Record>).TypeHandle);
        }

        private void StaticInitializer_43_DateTime()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.DateTime).TypeHandle);
        }

        private void StaticInitializer_44_ValueType()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.ValueType).TypeHandle);
        }

        private void StaticInitializer_48_ContactsControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.ContactsControl).TypeHandle);
        }

        private void StaticInitializer_49_ContentPopup()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.ContentPopup).TypeHandle);
        }

        private void StaticInitializer_50_ConversationHistoryControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.ConversationHistoryControl).TypeHandle);
        }

        private void StaticInitializer_51_List()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.List<global::WelbeTix.Controls.ConversationHistoryControl.ConversationItem>).TypeHandle);
        }

        private void StaticInitializer_52_ConversationItem()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.ConversationHistoryControl.ConversationItem).TypeHandle);
        }

        private void StaticInitializer_53_Record()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Dbs.History.Sms.Record).TypeHandle);
        }

        private void StaticInitializer_54_EPhoneNumberType()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Code.EPhoneNumberType).TypeHandle);
        }

        private void StaticInitializer_55_Enum()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Enum).TypeHandle);
        }

        private void StaticInitializer_56_List()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.List<global::Dbs.History.Sms.Record>).TypeHandle);
        }

        private void StaticInitializer_58_CountryPrefixControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.CountryPrefixControl).TypeHandle);
        }

        private void StaticInitializer_59_KeyControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.KeyControl).TypeHandle);
        }

        private void StaticInitializer_60_Thickness()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Thickness).TypeHandle);
        }

        private void StaticInitializer_61_SettingsControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.SettingsControl).TypeHandle);
        }

        private void StaticInitializer_62_MainControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.MainControl).TypeHandle);
        }

        private void StaticInitializer_63_NewCallerIdControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.NewCallerIdControl).TypeHandle);
        }

        private void StaticInitializer_64_EPhoneNrType()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Vsn.Vccb.Account.Profile.PhoneNrInfo.EPhoneNrType).TypeHandle);
        }

        private void StaticInitializer_65_OkCancelPopupControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.OkCancelPopupControl).TypeHandle);
        }

        private void StaticInitializer_66_ProtocolAssociationControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.ProtocolAssociationControl).TypeHandle);
        }

        private void StaticInitializer_67_RecentlyCalledContactsControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.RecentlyCalledContactsControl).TypeHandle);
        }

        private void StaticInitializer_68_SettingsAccountOverviewControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.SettingsAccountOverviewControl).TypeHandle);
        }

        private void StaticInitializer_69_SettingsSignInControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.SettingsSignInControl).TypeHandle);
        }

        private void StaticInitializer_70_SmsComposeControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.SmsComposeControl).TypeHandle);
        }

        private void StaticInitializer_71_SmsHistoryControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.SmsHistoryControl).TypeHandle);
        }

        private void StaticInitializer_72_SmsControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.SmsControl).TypeHandle);
        }

        private void StaticInitializer_75_ProgressBar()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ProgressBar).TypeHandle);
        }

        private void StaticInitializer_77_ProgressBarTemplateSettings()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings).TypeHandle);
        }

        private void StaticInitializer_79_VersionChangesControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Controls.VersionChangesControl).TypeHandle);
        }

        private void StaticInitializer_80_AboutControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Flyouts.AboutControl).TypeHandle);
        }

        private void StaticInitializer_81_FeedbackControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Flyouts.FeedbackControl).TypeHandle);
        }

        private void StaticInitializer_82_NavigationView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.NavigationView).TypeHandle);
        }

        private void StaticInitializer_83_NavigationViewBackButtonVisible()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible).TypeHandle);
        }

        private void StaticInitializer_84_NavigationViewPaneDisplayMode()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode).TypeHandle);
        }

        private void StaticInitializer_85_IList()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.IList<object>).TypeHandle);
        }

        private void StaticInitializer_88_NavigationViewDisplayMode()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode).TypeHandle);
        }

        private void StaticInitializer_93_NavigationViewOverflowLabelMode()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode).TypeHandle);
        }

        private void StaticInitializer_94_NavigationViewSelectionFollowsFocus()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus).TypeHandle);
        }

        private void StaticInitializer_95_NavigationViewShoulderNavigationEnabled()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled).TypeHandle);
        }

        private void StaticInitializer_96_NavigationViewTemplateSettings()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewTemplateSettings).TypeHandle);
        }

        private void StaticInitializer_97_NavigationViewItem()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewItem).TypeHandle);
        }

        private void StaticInitializer_98_NavigationViewItemBase()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewItemBase).TypeHandle);
        }

        private void StaticInitializer_100_InfoBadge()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.InfoBadge).TypeHandle);
        }

        private void StaticInitializer_102_MainWindow()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::MainWindow).TypeHandle);
        }

        private void StaticInitializer_104_LayoutAwarePageNoGoBack()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Common.LayoutAwarePageNoGoBack).TypeHandle);
        }

        private void StaticInitializer_106_ActiveCallBackPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Pages.ActiveCallBackPage).TypeHandle);
        }

        private void StaticInitializer_107_ActiveCallPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Pages.ActiveCallPage).TypeHandle);
        }

        private void StaticInitializer_108_LayoutAwarePage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Common.LayoutAwarePage).TypeHandle);
        }

        private void StaticInitializer_109_AddCallerIdPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Pages.AddCallerIdPage).TypeHandle);
        }

        private void StaticInitializer_110_AudioPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Pages.AudioPage).TypeHandle);
        }

        private void StaticInitializer_111_CallerIdVerificationInProgressPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Pages.CallerIdVerificationInProgressPage).TypeHandle);
        }

        private void StaticInitializer_112_CallerIdVerificationSelectionPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Pages.CallerIdVerificationSelectionPage).TypeHandle);
        }

        private void StaticInitializer_113_ContactDetailsPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Pages.ContactDetailsPage).TypeHandle);
        }

        private void StaticInitializer_114_DebugPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Pages.DebugPage).TypeHandle);
        }

        private void StaticInitializer_115_HistoryPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Pages.HistoryPage).TypeHandle);
        }

        private void StaticInitializer_116_NonContactDetailsPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Pages.NonContactDetailsPage).TypeHandle);
        }

        private void StaticInitializer_117_OptionsPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Pages.OptionsPage).TypeHandle);
        }

        private void StaticInitializer_118_SplashPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Pages.SplashPage).TypeHandle);
        }

        private void StaticInitializer_119_StartPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Pages.StartPage).TypeHandle);
        }

        private void StaticInitializer_120_VersionInfoPage()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Pages.VersionInfoPage).TypeHandle);
        }

        private void StaticInitializer_121_Color()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Windows.UI.Color).TypeHandle);
        }

        private void StaticInitializer_122_Byte()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(byte).TypeHandle);
        }

        private void StaticInitializer_123_CallStartConverter()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Code.CallStartConverter).TypeHandle);
        }

        private void StaticInitializer_124_DurationConverter()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Code.DurationConverter).TypeHandle);
        }

        private void StaticInitializer_125_ItemCountToEmptyLabelVisibilityConverter()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WelbeTix.Code.ItemCountToEmptyLabelVisibilityConverter).TypeHandle);
        }

        private void StaticInitializer_131_TreeViewNode()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.TreeViewNode).TypeHandle);
        }

        private void StaticInitializer_132_IList()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.TreeViewNode>).TypeHandle);
        }

        private void MapAdd_0_XamlControlsResources(object instance, object key, object item)
        {
            ((global::System.Collections.Generic.IDictionary<object, object>)instance).Add(key, item);
        }

        private void VectorAdd_37_List(object instance, object item)
        {
            ((global::System.Collections.Generic.ICollection<global::WelbeTix.Controls.CallHistoryControl.CallItem>)instance).Add((global::WelbeTix.Controls.CallHistoryControl.CallItem)item);
        }

        private void VectorAdd_42_List(object instance, object item)
        {
            ((global::System.Collections.Generic.ICollection<global::Dbs.History.Call.Record>)instance).Add((global::Dbs.History.Call.Record)item);
        }

        private void VectorAdd_51_List(object instance, object item)
        {
            ((global::System.Collections.Generic.ICollection<global::WelbeTix.Controls.ConversationHistoryControl.ConversationItem>)instance).Add((global::WelbeTix.Controls.ConversationHistoryControl.ConversationItem)item);
        }

        private void VectorAdd_56_List(object instance, object item)
        {
            ((global::System.Collections.Generic.ICollection<global::Dbs.History.Sms.Record>)instance).Add((global::Dbs.History.Sms.Record)item);
        }

        private void VectorAdd_85_IList(object instance, object item)
        {
            ((global::System.Collections.Generic.ICollection<object>)instance).Add((object)item);
        }

        private void VectorAdd_132_IList(object instance, object item)
        {
            ((global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.TreeViewNode>)instance).Add((global::Microsoft.UI.Xaml.Controls.TreeViewNode)item);
        }
    }
}

#pragma warning restore 1591

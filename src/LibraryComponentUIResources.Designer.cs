namespace QuataTro.UI.Library {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LibraryComponentUIResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LibraryComponentUIResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuataTro.UI.Library.LibraryComponentUIResources", typeof(LibraryComponentUIResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AddInstanceScriptCaption {
            get {
                return ResourceManager.GetString("AddInstanceScriptCaption", resourceCulture);
            }
        }

        public static string AddInstanceScriptPrompt {
            get {
                return ResourceManager.GetString("AddInstanceScriptPrompt", resourceCulture);
            }
        }

        public static string AddInstanceScriptReplacePrompt {
            get {
                return ResourceManager.GetString("AddInstanceScriptReplacePrompt", resourceCulture);
            }
        }

        public static string AddNewLibrary {
            get {
                return ResourceManager.GetString("AddNewLibrary", resourceCulture);
            }
        }

        public static string AddNewTaskDefCaption {
            get {
                return ResourceManager.GetString("AddNewTaskDefCaption", resourceCulture);
            }
        }

        public static string AddNewTaskDefText {
            get {
                return ResourceManager.GetString("AddNewTaskDefText", resourceCulture);
            }
        }

        public static string AddNewUserAttribute {
            get {
                return ResourceManager.GetString("AddNewUserAttribute", resourceCulture);
            }
        }

        public static string AddNewUserAttributeName {
            get {
                return ResourceManager.GetString("AddNewUserAttributeName", resourceCulture);
            }
        }

        public static string AddNewUserBlockDefinition {
            get {
                return ResourceManager.GetString("AddNewUserBlockDefinition", resourceCulture);
            }
        }

        public static string AddNewUserBlockLibrary {
            get {
                return ResourceManager.GetString("AddNewUserBlockLibrary", resourceCulture);
            }
        }
        
        public static string AddNewVariable {
            get {
                return ResourceManager.GetString("AddNewVariable", resourceCulture);
            }
        }
        
        public static string AddUserBlockDefinition {
            get {
                return ResourceManager.GetString("AddUserBlockDefinition", resourceCulture);
            }
        }
        
        public static string AddUserBlockPinVariable {
            get {
                return ResourceManager.GetString("AddUserBlockPinVariable", resourceCulture);
            }
        }

        public static string ConfirmCloseViews {
            get {
                return ResourceManager.GetString("ConfirmCloseViews", resourceCulture);
            }
        }

        public static string GeneralPurpose {
            get {
                return ResourceManager.GetString("GeneralPurpose", resourceCulture);
            }
        }
        
        public static string GlobalVarsLibUserBlockDescription {
            get {
                return ResourceManager.GetString("GlobalVarsLibUserBlockDescription", resourceCulture);
            }
        }
        
        public static string GlobalVarsLibUserBlockDisplayName {
            get {
                return ResourceManager.GetString("GlobalVarsLibUserBlockDisplayName", resourceCulture);
            }
        }
        
        public static string GlobalVarsLocalVarDescription {
            get {
                return ResourceManager.GetString("GlobalVarsLocalVarDescription", resourceCulture);
            }
        }
        
        public static string GlobalVarsLocalVarDisplayName {
            get {
                return ResourceManager.GetString("GlobalVarsLocalVarDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableAccessCategory {
            get {
                return ResourceManager.GetString("IControllerVariableAccessCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableAccessDefaultOrder {
            get {
                return ResourceManager.GetString("IControllerVariableAccessDefaultOrder", resourceCulture);
            }
        }
        
        public static string IControllerVariableAccessDescription {
            get {
                return ResourceManager.GetString("IControllerVariableAccessDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableAccessDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableAccessDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableAlarmClassCategory {
            get {
                return ResourceManager.GetString("IControllerVariableAlarmClassCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableAlarmClassDescription {
            get {
                return ResourceManager.GetString("IControllerVariableAlarmClassDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableAlarmClassDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableAlarmClassDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableAlarmDefinitionCategory {
            get {
                return ResourceManager.GetString("IControllerVariableAlarmDefinitionCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableAlarmDefinitionDescription {
            get {
                return ResourceManager.GetString("IControllerVariableAlarmDefinitionDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableAlarmDefinitionDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableAlarmDefinitionDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableAlarmOnZeroCategory {
            get {
                return ResourceManager.GetString("IControllerVariableAlarmOnZeroCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableAlarmOnZeroDescription {
            get {
                return ResourceManager.GetString("IControllerVariableAlarmOnZeroDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableAlarmOnZeroDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableAlarmOnZeroDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableArrayLengthCategory {
            get {
                return ResourceManager.GetString("IControllerVariableArrayLengthCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableArrayLengthDefaultOrder {
            get {
                return ResourceManager.GetString("IControllerVariableArrayLengthDefaultOrder", resourceCulture);
            }
        }
        
        public static string IControllerVariableArrayLengthDescription {
            get {
                return ResourceManager.GetString("IControllerVariableArrayLengthDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableArrayLengthDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableArrayLengthDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableArrayLengthValidatorType {
            get {
                return ResourceManager.GetString("IControllerVariableArrayLengthValidatorType", resourceCulture);
            }
        }
        
        public static string IControllerVariableConnectionValidatorType {
            get {
                return ResourceManager.GetString("IControllerVariableConnectionValidatorType", resourceCulture);
            }
        }
        
        public static string IControllerVariableControlConstantCategory {
            get {
                return ResourceManager.GetString("IControllerVariableControlConstantCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableControlConstantDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableControlConstantDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableControllerCollectedCategory {
            get {
                return ResourceManager.GetString("IControllerVariableControllerCollectedCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableControllerCollectedDescription {
            get {
                return ResourceManager.GetString("IControllerVariableControllerCollectedDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableControllerCollectedDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableControllerCollectedDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableDataTypeCategory {
            get {
                return ResourceManager.GetString("IControllerVariableDataTypeCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableDataTypeDefaultOrder {
            get {
                return ResourceManager.GetString("IControllerVariableDataTypeDefaultOrder", resourceCulture);
            }
        }
        
        public static string IControllerVariableDataTypeDescription {
            get {
                return ResourceManager.GetString("IControllerVariableDataTypeDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableDataTypeDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableDataTypeDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableDescriptionAltCategory {
            get {
                return ResourceManager.GetString("IControllerVariableDescriptionAltCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableDescriptionAltDescription {
            get {
                return ResourceManager.GetString("IControllerVariableDescriptionAltDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableDescriptionAltDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableDescriptionAltDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableDescriptionCategory {
            get {
                return ResourceManager.GetString("IControllerVariableDescriptionCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableDescriptionDefaultOrder {
            get {
                return ResourceManager.GetString("IControllerVariableDescriptionDefaultOrder", resourceCulture);
            }
        }
        
        public static string IControllerVariableDescriptionDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableDescriptionDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableDisplayHighCategory {
            get {
                return ResourceManager.GetString("IControllerVariableDisplayHighCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableDisplayHighDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableDisplayHighDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableDisplayHighValidatorType {
            get {
                return ResourceManager.GetString("IControllerVariableDisplayHighValidatorType", resourceCulture);
            }
        }
        
        public static string IControllerVariableDisplayLowCategory {
            get {
                return ResourceManager.GetString("IControllerVariableDisplayLowCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableDisplayLowDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableDisplayLowDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableDisplayLowValidatorType {
            get {
                return ResourceManager.GetString("IControllerVariableDisplayLowValidatorType", resourceCulture);
            }
        }
        
        public static string IControllerVariableDisplayScreenCategory {
            get {
                return ResourceManager.GetString("IControllerVariableDisplayScreenCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableDisplayScreenDescription {
            get {
                return ResourceManager.GetString("IControllerVariableDisplayScreenDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableDisplayScreenDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableDisplayScreenDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableDownloadSymbolInfoCategory {
            get {
                return ResourceManager.GetString("IControllerVariableDownloadSymbolInfoCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableDownloadSymbolInfoDescription {
            get {
                return ResourceManager.GetString("IControllerVariableDownloadSymbolInfoDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableDownloadSymbolInfoDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableDownloadSymbolInfoDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableEgdPageCategory {
            get {
                return ResourceManager.GetString("IControllerVariableEgdPageCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableEgdPageDefaultOrder {
            get {
                return ResourceManager.GetString("IControllerVariableEgdPageDefaultOrder", resourceCulture);
            }
        }
        
        public static string IControllerVariableEgdPageDescription {
            get {
                return ResourceManager.GetString("IControllerVariableEgdPageDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableEgdPageDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableEgdPageDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableEntryHighLimitCategory {
            get {
                return ResourceManager.GetString("IControllerVariableEntryHighLimitCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableEntryHighLimitDescription {
            get {
                return ResourceManager.GetString("IControllerVariableEntryHighLimitDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableEntryHighLimitDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableEntryHighLimitDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableEntryHighLimitValidatorType {
            get {
                return ResourceManager.GetString("IControllerVariableEntryHighLimitValidatorType", resourceCulture);
            }
        }
        
        public static string IControllerVariableEntryLowLimitCategory {
            get {
                return ResourceManager.GetString("IControllerVariableEntryLowLimitCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableEntryLowLimitDescription {
            get {
                return ResourceManager.GetString("IControllerVariableEntryLowLimitDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableEntryLowLimitDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableEntryLowLimitDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableEntryLowLimitValidatorType {
            get {
                return ResourceManager.GetString("IControllerVariableEntryLowLimitValidatorType", resourceCulture);
            }
        }
        
        public static string IControllerVariableEnumerationValuesCategory {
            get {
                return ResourceManager.GetString("IControllerVariableEnumerationValuesCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableEnumerationValuesDescription {
            get {
                return ResourceManager.GetString("IControllerVariableEnumerationValuesDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableEnumerationValuesDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableEnumerationValuesDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableFormatSpecificationCategory {
            get {
                return ResourceManager.GetString("IControllerVariableFormatSpecificationCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableFormatSpecificationDefaultOrder {
            get {
                return ResourceManager.GetString("IControllerVariableFormatSpecificationDefaultOrder", resourceCulture);
            }
        }
        
        public static string IControllerVariableFormatSpecificationDescription {
            get {
                return ResourceManager.GetString("IControllerVariableFormatSpecificationDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableFormatSpecificationDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableFormatSpecificationDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableFullNameCategory {
            get {
                return ResourceManager.GetString("IControllerVariableFullNameCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableFullNameDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableFullNameDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableGlobalNamePrefixCategory {
            get {
                return ResourceManager.GetString("IControllerVariableGlobalNamePrefixCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableGlobalNamePrefixDefaultOrder {
            get {
                return ResourceManager.GetString("IControllerVariableGlobalNamePrefixDefaultOrder", resourceCulture);
            }
        }
        
        public static string IControllerVariableGlobalNamePrefixDescription {
            get {
                return ResourceManager.GetString("IControllerVariableGlobalNamePrefixDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableGlobalNamePrefixDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableGlobalNamePrefixDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableHmiResourceCategory {
            get {
                return ResourceManager.GetString("IControllerVariableHmiResourceCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableHmiResourceDescription {
            get {
                return ResourceManager.GetString("IControllerVariableHmiResourceDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableHmiResourceDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableHmiResourceDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableIsEventCategory {
            get {
                return ResourceManager.GetString("IControllerVariableIsEventCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableIsEventDescription {
            get {
                return ResourceManager.GetString("IControllerVariableIsEventDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableIsEventDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableIsEventDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableIsHoldCategory {
            get {
                return ResourceManager.GetString("IControllerVariableIsHoldCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableIsHoldDescription {
            get {
                return ResourceManager.GetString("IControllerVariableIsHoldDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableIsHoldDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableIsHoldDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableIsNovRamCategory {
            get {
                return ResourceManager.GetString("IControllerVariableIsNovRamCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableIsNovRamDescription {
            get {
                return ResourceManager.GetString("IControllerVariableIsNovRamDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableIsNovRamDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableIsNovRamDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableIsVirtualHmiPointCategory {
            get {
                return ResourceManager.GetString("IControllerVariableIsVirtualHmiPointCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableIsVirtualHmiPointDescription {
            get {
                return ResourceManager.GetString("IControllerVariableIsVirtualHmiPointDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableIsVirtualHmiPointDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableIsVirtualHmiPointDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableLongTermDeadbandCategory {
            get {
                return ResourceManager.GetString("IControllerVariableLongTermDeadbandCategory", resourceCulture);
            }
        }

        public static string IControllerVariableLongTermDeadbandDefinitionCategory {
            get {
                return ResourceManager.GetString("IControllerVariableLongTermDeadbandDefinitionCategory", resourceCulture);
            }
        }

        public static string IControllerVariableLongTermDeadbandDefinitionDescription {
            get {
                return ResourceManager.GetString("IControllerVariableLongTermDeadbandDefinitionDescription", resourceCulture);
            }
        }

        public static string IControllerVariableLongTermDeadbandDefinitionDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableLongTermDeadbandDefinitionDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableLongTermDeadbandDefinitionValidatorType {
            get {
                return ResourceManager.GetString("IControllerVariableLongTermDeadbandDefinitionValidatorType", resourceCulture);
            }
        }
        
        public static string IControllerVariableLongTermDeadbandDescription {
            get {
                return ResourceManager.GetString("IControllerVariableLongTermDeadbandDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableLongTermDeadbandDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableLongTermDeadbandDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableLongTermDeadbandValidatorType {
            get {
                return ResourceManager.GetString("IControllerVariableLongTermDeadbandValidatorType", resourceCulture);
            }
        }
        
        public static string IControllerVariableMustBeOnEgdCatIControllerVariableIsMustBeOnEgdCategory {
            get {
                return ResourceManager.GetString("IControllerVariableMustBeOnEgdCatIControllerVariableIsMustBeOnEgdCategory" +
                        "", resourceCulture);
            }
        }
        
        public static string IControllerVariableMustBeOnEgdDescription {
            get {
                return ResourceManager.GetString("IControllerVariableMustBeOnEgdDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableMustBeOnEgdDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableMustBeOnEgdDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableNameCategory {
            get {
                return ResourceManager.GetString("IControllerVariableNameCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableNameDefaultOrder {
            get {
                return ResourceManager.GetString("IControllerVariableNameDefaultOrder", resourceCulture);
            }
        }
        
        public static string IControllerVariableNameDescription {
            get {
                return ResourceManager.GetString("IControllerVariableNameDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableNameDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableNameDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableNameValidatorRequired {
            get {
                return ResourceManager.GetString("IControllerVariableNameValidatorRequired", resourceCulture);
            }
        }
        
        public static string IControllerVariableNameValidatorType {
            get {
                return ResourceManager.GetString("IControllerVariableNameValidatorType", resourceCulture);
            }
        }
        
        public static string IControllerVariablePointLocationDescription {
            get {
                return ResourceManager.GetString("IControllerVariablePointLocationDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariablePointLocationDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariablePointLocationDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariablePrecisionCategory {
            get {
                return ResourceManager.GetString("IControllerVariablePrecisionCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariablePrecisionDescription {
            get {
                return ResourceManager.GetString("IControllerVariablePrecisionDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariablePrecisionDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariablePrecisionDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariablePrecisionValidatorType {
            get {
                return ResourceManager.GetString("IControllerVariablePrecisionValidatorType", resourceCulture);
            }
        }
        
        public static string IControllerVariableShortTermDeadbandCategory {
            get {
                return ResourceManager.GetString("IControllerVariableShortTermDeadbandCategory", resourceCulture);
            }
        }


        public static string IControllerVariableShortTermDeadbandDefinitionCategory {
            get {
                return ResourceManager.GetString("IControllerVariableShortTermDeadbandDefinitionCategory", resourceCulture);
            }
        }

        public static string IControllerVariableShortTermDeadbandDefinitionDescription {
            get {
                return ResourceManager.GetString("IControllerVariableShortTermDeadbandDefinitionDescription", resourceCulture);
            }
        }

        public static string IControllerVariableShortTermDeadbandDefinitionDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableShortTermDeadbandDefinitionDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableShortTermDeadbandDefinitionValidatorType {
            get {
                return ResourceManager.GetString("IControllerVariableShortTermDeadbandDefinitionValidatorType", resourceCulture);
            }
        }
        
        public static string IControllerVariableShortTermDeadbandDescription {
            get {
                return ResourceManager.GetString("IControllerVariableShortTermDeadbandDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableShortTermDeadbandDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableShortTermDeadbandDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableShortTermDeadbandValidatorType {
            get {
                return ResourceManager.GetString("IControllerVariableShortTermDeadbandValidatorType", resourceCulture);
            }
        }
        
        public static string IControllerVariableSoeDescriptionCategory {
            get {
                return ResourceManager.GetString("IControllerVariableSoeDescriptionCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableSoeDescriptionDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableSoeDescriptionDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableUnitsCategory {
            get {
                return ResourceManager.GetString("IControllerVariableUnitsCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableUnitsDefaultOrder {
            get {
                return ResourceManager.GetString("IControllerVariableUnitsDefaultOrder", resourceCulture);
            }
        }
        
        public static string IControllerVariableUnitsDescription {
            get {
                return ResourceManager.GetString("IControllerVariableUnitsDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableUnitsDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableUnitsDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableValueCategory {
            get {
                return ResourceManager.GetString("IControllerVariableValueCategory", resourceCulture);
            }
        }
        
        public static string IControllerVariableValueDefaultOrder {
            get {
                return ResourceManager.GetString("IControllerVariableValueDefaultOrder", resourceCulture);
            }
        }
        
        public static string IControllerVariableValueDescription {
            get {
                return ResourceManager.GetString("IControllerVariableValueDescription", resourceCulture);
            }
        }
        
        public static string IControllerVariableValueDisplayName {
            get {
                return ResourceManager.GetString("IControllerVariableValueDisplayName", resourceCulture);
            }
        }
        
        public static string IControllerVariableValueValidatorRequired {
            get {
                return ResourceManager.GetString("IControllerVariableValueValidatorRequired", resourceCulture);
            }
        }
        
        public static string IControllerVariableValueValidatorType {
            get {
                return ResourceManager.GetString("IControllerVariableValueValidatorType", resourceCulture);
            }
        }

        public static string ILibraryContainerProtectionCategory {
            get {
                return ResourceManager.GetString("ILibraryContainerProtectionCategory", resourceCulture);
            }
        }

        public static string ILibraryContainerProtectionDescription {
            get {
                return ResourceManager.GetString("ILibraryContainerProtectionDescription", resourceCulture);
            }
        }

        public static string ILibraryContainerProtectionDisplayName {
            get {
                return ResourceManager.GetString("ILibraryContainerProtectionDisplayName", resourceCulture);
            }
        }

        public static string IPinVariableMustBeOnEgdCategory {
            get {
                return ResourceManager.GetString("IPinVariableMustBeOnEgdCategory", resourceCulture);
            }
        }

        public static string IPinVariableMustBeOnEgdDescription {
            get {
                return ResourceManager.GetString("IPinVariableMustBeOnEgdDescription", resourceCulture);
            }
        }

        public static string IPinVariableMustBeOnEgdDisplayName {
            get {
                return ResourceManager.GetString("IPinVariableMustBeOnEgdDisplayName", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap LibraryComponentBitmap16x16 {
            get {
                object obj = ResourceManager.GetObject("LibraryComponentBitmap16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string LibraryComponentProxyLibraryTypeCategory {
            get {
                return ResourceManager.GetString("LibraryComponentProxyLibraryTypeCategory", resourceCulture);
            }
        }
        
        public static string LibraryComponentProxyLibraryTypeDescription {
            get {
                return ResourceManager.GetString("LibraryComponentProxyLibraryTypeDescription", resourceCulture);
            }
        }
        
        public static string LibraryComponentProxyLibraryTypeDisplayName {
            get {
                return ResourceManager.GetString("LibraryComponentProxyLibraryTypeDisplayName", resourceCulture);
            }
        }
        
        public static string LibraryComponentProxyNameCategory {
            get {
                return ResourceManager.GetString("LibraryComponentProxyNameCategory", resourceCulture);
            }
        }
        
        public static string LibraryComponentProxyNameDescription {
            get {
                return ResourceManager.GetString("LibraryComponentProxyNameDescription", resourceCulture);
            }
        }
        
        public static string LibraryComponentProxyNameDisplayName {
            get {
                return ResourceManager.GetString("LibraryComponentProxyNameDisplayName", resourceCulture);
            }
        }
        
        public static string LibraryDirectoryDoesntExist {
            get {
                return ResourceManager.GetString("LibraryDirectoryDoesntExist", resourceCulture);
            }
        }
        
        public static string LibraryDirectoryErrorCaption {
            get {
                return ResourceManager.GetString("LibraryDirectoryErrorCaption", resourceCulture);
            }
        }
        
        public static string LibraryNameNotUnique {
            get {
                return ResourceManager.GetString("LibraryNameNotUnique", resourceCulture);
            }
        }
        
        public static string LibVarNotGlobal {
            get {
                return ResourceManager.GetString("LibVarNotGlobal", resourceCulture);
            }
        }
        
        public static string LocalWhereUsed {
            get {
                return ResourceManager.GetString("LocalWhereUsed", resourceCulture);
            }
        }
        
        public static string NameInUse {
            get {
                return ResourceManager.GetString("NameInUse", resourceCulture);
            }
        }
        
        public static string ProductNotInstalled {
            get {
                return ResourceManager.GetString("ProductNotInstalled", resourceCulture);
            }
        }
        
        public static string SearchingForLibVar {
            get {
                return ResourceManager.GetString("SearchingForLibVar", resourceCulture);
            }
        }
        
        public static string UgradeFailedBecause {
            get {
                return ResourceManager.GetString("UgradeFailedBecause", resourceCulture);
            }
        }
        
        public static string UserBlockLibraries {
            get {
                return ResourceManager.GetString("UserBlockLibraries", resourceCulture);
            }
        }
        
        public static string ViewGlobalVarWindowCaption {
            get {
                return ResourceManager.GetString("ViewGlobalVarWindowCaption", resourceCulture);
            }
        }
        
        public static string WindPitch {
            get {
                return ResourceManager.GetString("WindPitch", resourceCulture);
            }
        }
    }
}

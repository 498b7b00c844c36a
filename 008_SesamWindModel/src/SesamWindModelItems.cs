namespace SesamWindModel {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class SesamWindExtensionSetUpProjectSettingsResponseReconstruction : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string precomputeInputFolderPathField;
        
        private string precomputeSubFolderPathField;
        
        private string nodeListField;
        
        private string morisonListField;
        
        private bool includeMorisonLoadsField;
        
        private bool wasimSolveSimaUseWaveComponentsElevationFileField;
        
        private bool wasimSolveSimaUseWaveElevationFileField;
        
        private bool explicitWasimLoadingConditionsField;
        
        private SesamWindExtensionSetUpProjectSettingsResponseReconstructionExplicitData explicitDataField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PrecomputeInputFolderPath {
            get {
                return precomputeInputFolderPathField;
            }
            set {
                precomputeInputFolderPathField = value;
                this.RaisePropertyChanged("PrecomputeInputFolderPath");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PrecomputeSubFolderPath {
            get {
                return precomputeSubFolderPathField;
            }
            set {
                precomputeSubFolderPathField = value;
                this.RaisePropertyChanged("PrecomputeSubFolderPath");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NodeList {
            get {
                return nodeListField;
            }
            set {
                nodeListField = value;
                this.RaisePropertyChanged("NodeList");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MorisonList {
            get {
                return morisonListField;
            }
            set {
                morisonListField = value;
                this.RaisePropertyChanged("MorisonList");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool IncludeMorisonLoads {
            get {
                return includeMorisonLoadsField;
            }
            set {
                includeMorisonLoadsField = value;
                this.RaisePropertyChanged("IncludeMorisonLoads");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool WasimSolveSimaUseWaveComponentsElevationFile {
            get {
                return wasimSolveSimaUseWaveComponentsElevationFileField;
            }
            set {
                wasimSolveSimaUseWaveComponentsElevationFileField = value;
                this.RaisePropertyChanged("WasimSolveSimaUseWaveComponentsElevationFile");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool WasimSolveSimaUseWaveElevationFile {
            get {
                return wasimSolveSimaUseWaveElevationFileField;
            }
            set {
                wasimSolveSimaUseWaveElevationFileField = value;
                this.RaisePropertyChanged("WasimSolveSimaUseWaveElevationFile");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ExplicitWasimLoadingConditions {
            get {
                return explicitWasimLoadingConditionsField;
            }
            set {
                explicitWasimLoadingConditionsField = value;
                this.RaisePropertyChanged("ExplicitWasimLoadingConditions");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SesamWindExtensionSetUpProjectSettingsResponseReconstructionExplicitData ExplicitData {
            get {
                return explicitDataField;
            }
            set {
                explicitDataField = value;
                this.RaisePropertyChanged("ExplicitData");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

         protected void RaisePropertyChanged(string propertyName) 
        {
            var propertyChanged = this.PropertyChanged;  
            if ((propertyChanged != null)) 
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class SesamWindExtensionSetUpProjectSettingsResponseReconstructionExplicitData : object, System.ComponentModel.INotifyPropertyChanged {
        
        private double? dxField;
        
        private double? dyField;
        
        private double? dzField;
        
        private double? heelField;
        
        private double? trimField;
        
        private double? rotZField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double? Dx {
            get {
                return dxField;
            }
            set {
                dxField = value;
                this.RaisePropertyChanged("Dx");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double? Dy {
            get {
                return dyField;
            }
            set {
                dyField = value;
                this.RaisePropertyChanged("Dy");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double? Dz {
            get {
                return dzField;
            }
            set {
                dzField = value;
                this.RaisePropertyChanged("Dz");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double? Heel {
            get {
                return heelField;
            }
            set {
                heelField = value;
                this.RaisePropertyChanged("Heel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double? Trim {
            get {
                return trimField;
            }
            set {
                trimField = value;
                this.RaisePropertyChanged("Trim");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double? RotZ {
            get {
                return rotZField;
            }
            set {
                rotZField = value;
                this.RaisePropertyChanged("RotZ");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

         protected void RaisePropertyChanged(string propertyName) 
        {
            var propertyChanged = this.PropertyChanged;  
            if ((propertyChanged != null)) 
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SelectionSpecification : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string nameField;
        
        private bool selectedField;
        
        private bool lockedField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name {
            get {
                return nameField;
            }
            set {
                nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool Selected {
            get {
                return selectedField;
            }
            set {
                selectedField = value;
                this.RaisePropertyChanged("Selected");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool Locked {
            get {
                return lockedField;
            }
            set {
                lockedField = value;
                this.RaisePropertyChanged("Locked");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

         protected void RaisePropertyChanged(string propertyName) 
        {
            var propertyChanged = this.PropertyChanged;  
            if ((propertyChanged != null)) 
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InputFileSpecification : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int numberField;
        
        private string nameField;
        
        private double lifetimeField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Number {
            get {
                return numberField;
            }
            set {
                numberField = value;
                this.RaisePropertyChanged("Number");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name {
            get {
                return nameField;
            }
            set {
                nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Lifetime {
            get {
                return lifetimeField;
            }
            set {
                lifetimeField = value;
                this.RaisePropertyChanged("Lifetime");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

         protected void RaisePropertyChanged(string propertyName) 
        {
            var propertyChanged = this.PropertyChanged;  
            if ((propertyChanged != null)) 
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class SesamWindExtensionSetUpProjectSettingsAnalysisMethod : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool directLoadGenerationField;
        
        private bool responseReconstructionField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool DirectLoadGeneration {
            get {
                return directLoadGenerationField;
            }
            set {
                directLoadGenerationField = value;
                this.RaisePropertyChanged("DirectLoadGeneration");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ResponseReconstruction {
            get {
                return responseReconstructionField;
            }
            set {
                responseReconstructionField = value;
                this.RaisePropertyChanged("ResponseReconstruction");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

         protected void RaisePropertyChanged(string propertyName) 
        {
            var propertyChanged = this.PropertyChanged;  
            if ((propertyChanged != null)) 
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class SesamWindExtensionSetUpCleanUpSettings : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool cleanupFoldersAutomaticallyField;
        
        private SelectionSpecification[] cleanUpFoldersLocalField;
        
        private SelectionSpecification[] cleanUpFoldersCloudField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool CleanupFoldersAutomatically {
            get {
                return cleanupFoldersAutomaticallyField;
            }
            set {
                cleanupFoldersAutomaticallyField = value;
                this.RaisePropertyChanged("CleanupFoldersAutomatically");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("CleanUpSpecification", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public SelectionSpecification[] CleanUpFoldersLocal {
            get {
                return cleanUpFoldersLocalField;
            }
            set {
                cleanUpFoldersLocalField = value;
                this.RaisePropertyChanged("CleanUpFoldersLocal");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("CleanUpSpecification", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public SelectionSpecification[] CleanUpFoldersCloud {
            get {
                return cleanUpFoldersCloudField;
            }
            set {
                cleanUpFoldersCloudField = value;
                this.RaisePropertyChanged("CleanUpFoldersCloud");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

         protected void RaisePropertyChanged(string propertyName) 
        {
            var propertyChanged = this.PropertyChanged;  
            if ((propertyChanged != null)) 
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class SesamWindExtensionSetUpAnalysisSpecification : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string typeField;
        
        private string locationField;
        
        private string designCategoryField;
        
        private string designStandardField;
        
        private SesamWindExtensionSetUpAnalysisSpecificationWindCombinationIds[] windCombinationIdsField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Type {
            get {
                return typeField;
            }
            set {
                typeField = value;
                this.RaisePropertyChanged("Type");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Location {
            get {
                return locationField;
            }
            set {
                locationField = value;
                this.RaisePropertyChanged("Location");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DesignCategory {
            get {
                return designCategoryField;
            }
            set {
                designCategoryField = value;
                this.RaisePropertyChanged("DesignCategory");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DesignStandard {
            get {
                return designStandardField;
            }
            set {
                designStandardField = value;
                this.RaisePropertyChanged("DesignStandard");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("WindCombinationIds", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SesamWindExtensionSetUpAnalysisSpecificationWindCombinationIds[] WindCombinationIds {
            get {
                return windCombinationIdsField;
            }
            set {
                windCombinationIdsField = value;
                this.RaisePropertyChanged("WindCombinationIds");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

         protected void RaisePropertyChanged(string propertyName) 
        {
            var propertyChanged = this.PropertyChanged;  
            if ((propertyChanged != null)) 
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class SesamWindExtensionSetUpAnalysisSpecificationWindCombinationIds : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string uniqueIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UniqueId {
            get {
                return uniqueIdField;
            }
            set {
                uniqueIdField = value;
                this.RaisePropertyChanged("UniqueId");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

         protected void RaisePropertyChanged(string propertyName) 
        {
            var propertyChanged = this.PropertyChanged;  
            if ((propertyChanged != null)) 
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class SesamWindExtensionSetUpGeneral : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool changeBoundaryConditionsIntoSupernodesField;
        
        private bool includeSeismicAccDispInSuperelementField;
        
        private bool shallAddWaveLoadsField;
        
        private bool shallAddInterfaceLoadsField;
        
        private bool shallRunFloatingWasimSetupField;
        
        private bool shallRunFloatingWasimSolveField;
        
        private bool shallRunFloatingWasimSnapshotsField;
        
        private bool shallRunFloatingWasimStruField;
        
        private bool shallRunPrecomputeUnitResponseField;
        
        private bool shallRunResponseReconstructionField;
        
        private bool shallRunStructuralAnalysisField;
        
        private bool shallRunBladedAnalysisField;
        
        private bool shallRunPostProcessingField;
        
        private bool shallShowGuidInReportsField;
        
        private int numberOfParallelTasksField;
        
        private bool shallRunInCloudField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ChangeBoundaryConditionsIntoSupernodes {
            get {
                return changeBoundaryConditionsIntoSupernodesField;
            }
            set {
                changeBoundaryConditionsIntoSupernodesField = value;
                this.RaisePropertyChanged("ChangeBoundaryConditionsIntoSupernodes");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool IncludeSeismicAccDispInSuperelement {
            get {
                return includeSeismicAccDispInSuperelementField;
            }
            set {
                includeSeismicAccDispInSuperelementField = value;
                this.RaisePropertyChanged("IncludeSeismicAccDispInSuperelement");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ShallAddWaveLoads {
            get {
                return shallAddWaveLoadsField;
            }
            set {
                shallAddWaveLoadsField = value;
                this.RaisePropertyChanged("ShallAddWaveLoads");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ShallAddInterfaceLoads {
            get {
                return shallAddInterfaceLoadsField;
            }
            set {
                shallAddInterfaceLoadsField = value;
                this.RaisePropertyChanged("ShallAddInterfaceLoads");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ShallRunFloatingWasimSetup {
            get {
                return shallRunFloatingWasimSetupField;
            }
            set {
                shallRunFloatingWasimSetupField = value;
                this.RaisePropertyChanged("ShallRunFloatingWasimSetup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ShallRunFloatingWasimSolve {
            get {
                return shallRunFloatingWasimSolveField;
            }
            set {
                shallRunFloatingWasimSolveField = value;
                this.RaisePropertyChanged("ShallRunFloatingWasimSolve");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ShallRunFloatingWasimSnapshots {
            get {
                return shallRunFloatingWasimSnapshotsField;
            }
            set {
                shallRunFloatingWasimSnapshotsField = value;
                this.RaisePropertyChanged("ShallRunFloatingWasimSnapshots");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ShallRunFloatingWasimStru {
            get {
                return shallRunFloatingWasimStruField;
            }
            set {
                shallRunFloatingWasimStruField = value;
                this.RaisePropertyChanged("ShallRunFloatingWasimStru");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ShallRunPrecomputeUnitResponse {
            get {
                return shallRunPrecomputeUnitResponseField;
            }
            set {
                shallRunPrecomputeUnitResponseField = value;
                this.RaisePropertyChanged("ShallRunPrecomputeUnitResponse");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ShallRunResponseReconstruction {
            get {
                return shallRunResponseReconstructionField;
            }
            set {
                shallRunResponseReconstructionField = value;
                this.RaisePropertyChanged("ShallRunResponseReconstruction");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ShallRunStructuralAnalysis {
            get {
                return shallRunStructuralAnalysisField;
            }
            set {
                shallRunStructuralAnalysisField = value;
                this.RaisePropertyChanged("ShallRunStructuralAnalysis");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ShallRunBladedAnalysis {
            get {
                return shallRunBladedAnalysisField;
            }
            set {
                shallRunBladedAnalysisField = value;
                this.RaisePropertyChanged("ShallRunBladedAnalysis");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ShallRunPostProcessing {
            get {
                return shallRunPostProcessingField;
            }
            set {
                shallRunPostProcessingField = value;
                this.RaisePropertyChanged("ShallRunPostProcessing");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ShallShowGuidInReports {
            get {
                return shallShowGuidInReportsField;
            }
            set {
                shallShowGuidInReportsField = value;
                this.RaisePropertyChanged("ShallShowGuidInReports");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int NumberOfParallelTasks {
            get {
                return numberOfParallelTasksField;
            }
            set {
                numberOfParallelTasksField = value;
                this.RaisePropertyChanged("NumberOfParallelTasks");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ShallRunInCloud {
            get {
                return shallRunInCloudField;
            }
            set {
                shallRunInCloudField = value;
                this.RaisePropertyChanged("ShallRunInCloud");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

         protected void RaisePropertyChanged(string propertyName) 
        {
            var propertyChanged = this.PropertyChanged;  
            if ((propertyChanged != null)) 
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

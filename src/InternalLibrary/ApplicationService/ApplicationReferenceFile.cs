using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;

namespace InternalLibrary.ApplicationService
{
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "RegisterApplicationStartupResult", Namespace = "http://tools-portal.example/Services/ApplicationService.asmx")]
    public class RegisterApplicationStartupResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SessionIDField;

        private bool NewVersionAvailableField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UpdateWebUrlField;

        private bool AllowStartupField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MessageInfo MessageToUserField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ArrayOfString PropertiesField;

        /// <summary>
        /// Required by the System.Runtime.Serialization.IExtensibleDataObject interface.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string SessionID
        {
            get
            {
                return this.SessionIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SessionIDField, value) != true))
                {
                    this.SessionIDField = value;
                    this.RaisePropertyChanged("SessionID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 1)]
        public bool NewVersionAvailable
        {
            get
            {
                return this.NewVersionAvailableField;
            }
            set
            {
                if ((this.NewVersionAvailableField.Equals(value) != true))
                {
                    this.NewVersionAvailableField = value;
                    this.RaisePropertyChanged("NewVersionAvailable");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
        public string UpdateWebUrl
        {
            get
            {
                return this.UpdateWebUrlField;
            }
            set
            {
                if ((object.ReferenceEquals(this.UpdateWebUrlField, value) != true))
                {
                    this.UpdateWebUrlField = value;
                    this.RaisePropertyChanged("UpdateWebUrl");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 3)]
        public bool AllowStartup
        {
            get
            {
                return this.AllowStartupField;
            }
            set
            {
                if ((this.AllowStartupField.Equals(value) != true))
                {
                    this.AllowStartupField = value;
                    this.RaisePropertyChanged("AllowStartup");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
        public MessageInfo MessageToUser
        {
            get
            {
                return this.MessageToUserField;
            }
            set
            {
                if ((object.ReferenceEquals(this.MessageToUserField, value) != true))
                {
                    this.MessageToUserField = value;
                    this.RaisePropertyChanged("MessageToUser");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public ArrayOfString Properties
        {
            get
            {
                return this.PropertiesField;
            }
            set
            {
                if ((object.ReferenceEquals(this.PropertiesField, value) != true))
                {
                    this.PropertiesField = value;
                    this.RaisePropertyChanged("Properties");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }


    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "MessageInfo", Namespace = "http://tools-portal.example/Services/ApplicationService.asmx")]
    public class MessageInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TextField;

        private int IconField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UrlField;

        /// <summary>
        /// Required by the System.Runtime.Serialization.IExtensibleDataObject interface.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string Text
        {
            get
            {
                return this.TextField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TextField, value) != true))
                {
                    this.TextField = value;
                    this.RaisePropertyChanged("Text");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 1)]
        public int Icon
        {
            get
            {
                return this.IconField;
            }
            set
            {
                if ((this.IconField.Equals(value) != true))
                {
                    this.IconField = value;
                    this.RaisePropertyChanged("Icon");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
        public string Url
        {
            get
            {
                return this.UrlField;
            }
            set
            {
                if ((object.ReferenceEquals(this.UrlField, value) != true))
                {
                    this.UrlField = value;
                    this.RaisePropertyChanged("Url");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tools-portal.example/Services/ApplicationService.asmx", ConfigurationName="ApplicationService.ApplicationServiceSoap")]
    public interface ApplicationServiceSoap
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tools-portal.example/Services/ApplicationService.asmx/RegisterAppli" +
            "cationStartup", ReplyAction="*")]
        RegisterApplicationStartupResponse RegisterApplicationStartup(RegisterApplicationStartupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tools-portal.example/Services/ApplicationService.asmx/RegisterAppli" +
            "cationStartup", ReplyAction="*")]
        System.Threading.Tasks.Task<RegisterApplicationStartupResponse> RegisterApplicationStartupAsync(RegisterApplicationStartupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tools-portal.example/Services/ApplicationService.asmx/ReportError" +
            "", ReplyAction="*")]
        ReportErrorResponse ReportError(ReportErrorRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tools-portal.example/Services/ApplicationService.asmx/ReportError" +
            "", ReplyAction="*")]
        System.Threading.Tasks.Task<ReportErrorResponse> ReportErrorAsync(ReportErrorRequest request);
    }


    /// <summary>
    /// The request WCF message
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class RegisterApplicationStartupRequest
    {
        
        /// <summary>
        /// The body of the message.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RegisterApplicationStartup", Namespace="http://tools-portal.example/Services/ApplicationService.asmx", Order=0)]
        public InternalLibrary.ApplicationService.RegisterApplicationStartupRequestBody Body;
        
        public RegisterApplicationStartupRequest()
        {
        }
        
        public RegisterApplicationStartupRequest(InternalLibrary.ApplicationService.RegisterApplicationStartupRequestBody Body)
        {
            this.Body = Body;
        }
    }
    
    /// <summary>
    /// The response WCF message.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class RegisterApplicationStartupResponse
    {
        
        /// <summary>
        /// The body of the message.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RegisterApplicationStartupResponse", Namespace="http://tools-portal.example/Services/ApplicationService.asmx", Order=0)]
        public InternalLibrary.ApplicationService.RegisterApplicationStartupResponseBody Body;
        
        public RegisterApplicationStartupResponse()
        {
        }
        
        public RegisterApplicationStartupResponse(InternalLibrary.ApplicationService.RegisterApplicationStartupResponseBody Body)
        {
            this.Body = Body;
        }
    }

    /// <summary>
    /// The body of the message.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tools-portal.example/Services/ApplicationService.asmx")]
    public class RegisterApplicationStartupResponseBody
    {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public InternalLibrary.ApplicationService.RegisterApplicationStartupResult RegisterApplicationStartupResult;
        
        public RegisterApplicationStartupResponseBody()
        {
        }
        
        public RegisterApplicationStartupResponseBody(InternalLibrary.ApplicationService.RegisterApplicationStartupResult RegisterApplicationStartupResult)
        {
            this.RegisterApplicationStartupResult = RegisterApplicationStartupResult;
        }
    }

    /// <summary>
    /// The request WCF message
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ReportErrorRequest
    {
        
        /// <summary>
        /// The body of the message.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReportError", Namespace="http://tools-portal.example/Services/ApplicationService.asmx", Order=0)]
        public InternalLibrary.ApplicationService.ReportErrorRequestBody Body;
        
        public ReportErrorRequest()
        {
        }
        
        public ReportErrorRequest(InternalLibrary.ApplicationService.ReportErrorRequestBody Body)
        {
            this.Body = Body;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfString", Namespace="http://tools-portal.example/Services/ApplicationService.asmx", ItemName="string")]
    [System.SerializableAttribute()]
    public class ArrayOfString : System.Collections.Generic.List<string>
    {
    }

    /// <summary>
    /// The body of the message.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tools-portal.example/Services/ApplicationService.asmx")]
    public class RegisterApplicationStartupRequestBody
    {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string apiKey;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string applicationName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string applicationVersion;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string userID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public InternalLibrary.ApplicationService.ArrayOfString contextParameters;
    }

    /// <summary>
    /// The body of the message.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tools-portal.example/Services/ApplicationService.asmx")]
    public class ReportErrorRequestBody
    {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string applicationKey;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string applicationName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string errorMessage;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string traceMessages;
    }

    /// <summary>
    /// The response WCF message.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ReportErrorResponse
    {
        
        /// <summary>
        /// The body of the message.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ReportErrorResponse", Namespace="http://tools-portal.example/Services/ApplicationService.asmx", Order=0)]
        public InternalLibrary.ApplicationService.ReportErrorResponseBody Body;
    }

    /// <summary>
    /// The body of the message.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class ReportErrorResponseBody
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ApplicationServiceSoapClient : System.ServiceModel.ClientBase<ApplicationServiceSoap>, ApplicationServiceSoap
    {
        
        public ApplicationServiceSoapClient()
        {
        }
        
        public ApplicationServiceSoapClient(string endpointConfigurationName) : 
            base(endpointConfigurationName)
        {
        }
        
        public ApplicationServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ApplicationServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ApplicationServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RegisterApplicationStartupResponse ApplicationServiceSoap.RegisterApplicationStartup(RegisterApplicationStartupRequest request)
        {
            return base.Channel.RegisterApplicationStartup(request);
        }
        
        public InternalLibrary.ApplicationService.RegisterApplicationStartupResult RegisterApplicationStartup(string apiKey, string applicationName, string applicationVersion, string userID, InternalLibrary.ApplicationService.ArrayOfString contextParameters)
        {
            InternalLibrary.ApplicationService.RegisterApplicationStartupRequest inValue = new InternalLibrary.ApplicationService.RegisterApplicationStartupRequest();
            inValue.Body = new InternalLibrary.ApplicationService.RegisterApplicationStartupRequestBody();
            inValue.Body.apiKey = apiKey;
            inValue.Body.applicationName = applicationName;
            inValue.Body.applicationVersion = applicationVersion;
            inValue.Body.userID = userID;
            inValue.Body.contextParameters = contextParameters;
            InternalLibrary.ApplicationService.RegisterApplicationStartupResponse retVal = ((InternalLibrary.ApplicationService.ApplicationServiceSoap)(this)).RegisterApplicationStartup(inValue);
            return retVal.Body.RegisterApplicationStartupResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RegisterApplicationStartupResponse> ApplicationServiceSoap.RegisterApplicationStartupAsync(RegisterApplicationStartupRequest request)
        {
            return base.Channel.RegisterApplicationStartupAsync(request);
        }
        
        public System.Threading.Tasks.Task<InternalLibrary.ApplicationService.RegisterApplicationStartupResponse> RegisterApplicationStartupAsync(string apiKey, string applicationName, string applicationVersion, string userID, InternalLibrary.ApplicationService.ArrayOfString contextParameters)
        {
            InternalLibrary.ApplicationService.RegisterApplicationStartupRequest inValue = new InternalLibrary.ApplicationService.RegisterApplicationStartupRequest();
            inValue.Body = new InternalLibrary.ApplicationService.RegisterApplicationStartupRequestBody();
            inValue.Body.apiKey = apiKey;
            inValue.Body.applicationName = applicationName;
            inValue.Body.applicationVersion = applicationVersion;
            inValue.Body.userID = userID;
            inValue.Body.contextParameters = contextParameters;
            return ((InternalLibrary.ApplicationService.ApplicationServiceSoap)(this)).RegisterApplicationStartupAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReportErrorResponse ApplicationServiceSoap.ReportError(ReportErrorRequest request)
        {
            return base.Channel.ReportError(request);
        }
        
        public void ReportError(string applicationKey, string applicationName, string errorMessage, string traceMessages)
        {
            InternalLibrary.ApplicationService.ReportErrorRequest inValue = new InternalLibrary.ApplicationService.ReportErrorRequest();
            inValue.Body = new InternalLibrary.ApplicationService.ReportErrorRequestBody();
            inValue.Body.applicationKey = applicationKey;
            inValue.Body.applicationName = applicationName;
            inValue.Body.errorMessage = errorMessage;
            inValue.Body.traceMessages = traceMessages;
            ((InternalLibrary.ApplicationService.ApplicationServiceSoap)(this)).ReportError(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ReportErrorResponse> ApplicationServiceSoap.ReportErrorAsync(ReportErrorRequest request)
        {
            return base.Channel.ReportErrorAsync(request);
        }
        
        public System.Threading.Tasks.Task<InternalLibrary.ApplicationService.ReportErrorResponse> ReportErrorAsync(string applicationKey, string applicationName, string errorMessage, string traceMessages)
        {
            InternalLibrary.ApplicationService.ReportErrorRequest inValue = new InternalLibrary.ApplicationService.ReportErrorRequest();
            inValue.Body = new InternalLibrary.ApplicationService.ReportErrorRequestBody();
            inValue.Body.applicationKey = applicationKey;
            inValue.Body.applicationName = applicationName;
            inValue.Body.errorMessage = errorMessage;
            inValue.Body.traceMessages = traceMessages;
            return ((InternalLibrary.ApplicationService.ApplicationServiceSoap)(this)).ReportErrorAsync(inValue);
        }
    }
}

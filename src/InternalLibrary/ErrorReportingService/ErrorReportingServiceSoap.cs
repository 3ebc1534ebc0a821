using System.CodeDom.Compiler;
using System.Threading.Tasks;
using System.Xml.Serialization;
using System.ServiceModel;
using InternalLibrary.ApplicationService;


namespace InternalLibrary.ErrorReportingService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://tools-portal.example/Services/ErrorReportingService.asmx", ConfigurationName = "ErrorReportingService.ErrorReportingServiceSoap")]
    public interface ErrorReportingServiceSoap
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tools-portal.example/Services/ErrorReportingService.asmx/ReportErro" +
            "r", ReplyAction = "*")]
        ReportErrorResponse ReportError(ReportErrorRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tools-portal.example/Services/ErrorReportingService.asmx/ReportErro" +
            "r", ReplyAction = "*")]
        System.Threading.Tasks.Task<ReportErrorResponse> ReportErrorAsync(ReportErrorRequest request);
    }
}

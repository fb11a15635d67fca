/*
 * Serializable error payload holding one message; the DataContract and DataMember names fix the
 * wire names, so renaming the class or property leaves the serialized output unchanged.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Exceptions
{
    [DataContract(Name = "ServiceError", Namespace = "Microsoft.Samples.DistributedServices.Core")]
    public class ApplicationServiceError
    {
        private string errorMessage;

        [DataMember(Name = "ErrorMessage")]
        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        public ApplicationServiceError() { }
    }
}

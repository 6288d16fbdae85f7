using System.ServiceModel;
using System.ServiceModel.Channels;
using PrivoVex.Data;
using static PrivoVex.Base.cEnums;

namespace PrivoVex.Utility
{
    /// <summary>
    /// The contract of the program's client service. The data classes go as XmlSerializer writes
    /// them.
    /// </summary>
    [ServiceContract(Namespace = "urn:privovex:clientservice")]
    [XmlSerializerFormat]
    public interface IClientService
    {
        [OperationContract]
        eErrorCodes BlockResponse(cBlockData data, cBlockDataCount count);

        [OperationContract]
        eErrorCodes UrlBlockResponse(cURLDetails details);

        [OperationContract]
        eErrorCodes AddProcess();
    }

    /// <summary>
    /// A client of the client service, kept in a pool by FirewallRequestDispatcher.
    /// </summary>
    public sealed class PooledRequest : ClientBase<IClientService>, IClientService
    {
        public PooledRequest(Binding binding, EndpointAddress address) : base(binding, address)
        {
        }

        public eErrorCodes BlockResponse(cBlockData data, cBlockDataCount count)
        {
            return Channel.BlockResponse(data, count);
        }

        public eErrorCodes UrlBlockResponse(cURLDetails details)
        {
            return Channel.UrlBlockResponse(details);
        }

        public eErrorCodes AddProcess()
        {
            return Channel.AddProcess();
        }
    }
}

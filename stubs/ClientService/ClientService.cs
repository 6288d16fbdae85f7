// Stand-in of the program's client service, another program that can't be had here. It hosts
// PrivoVex's IClientService contract over net.tcp, prints each request it gets, counts the
// blocks it was told of per category, and answers SUCCESS for the data it received and
// INVALID_DATA where the data is missing.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using PrivoVex.Data;
using PrivoVex.Utility;
using static PrivoVex.Base.cEnums;

namespace PrivoVex.Stubs
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class ClientService : IClientService, IDisposable
    {
        private readonly ServiceHost host;
        private readonly Dictionary<string, int> blockCounts = new Dictionary<string, int>();

        public ClientService(string address)
        {
            host = new ServiceHost(this);
            host.AddServiceEndpoint(typeof(IClientService), new NetTcpBinding(SecurityMode.None), address);
            host.Open();
        }

        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "net.tcp://127.0.0.1:8745/PrivoVex/ClientService";
            using (new ClientService(address))
            {
                Console.WriteLine("Client service stand-in on {0} (Enter stops it)", address);
                Console.ReadLine();
            }
        }

        /// <summary>
        /// The blocks told of so far in a category.
        /// </summary>
        public int BlockCount(string category)
        {
            lock (blockCounts)
            {
                int count;
                return blockCounts.TryGetValue(category ?? "", out count) ? count : 0;
            }
        }

        public eErrorCodes BlockResponse(cBlockData data, cBlockDataCount count)
        {
            if (data == null)
            {
                Console.WriteLine("BlockResponse without data");
                return eErrorCodes.INVALID_DATA;
            }
            int blocks;
            lock (blockCounts)
                blockCounts[data.sBlockCategory ?? ""] = blocks = BlockCount(data.sBlockCategory) + 1;
            Console.WriteLine("BlockResponse {0} {1} ({2}): {3} in this category", data.sBlockCategory, data.nBlockURL, data.sProductName, blocks);
            return eErrorCodes.SUCCESS;
        }

        public eErrorCodes UrlBlockResponse(cURLDetails details)
        {
            Console.WriteLine("UrlBlockResponse {0} {1}", details?.sURL, details?.sDatetime);
            return details == null ? eErrorCodes.INVALID_DATA : eErrorCodes.SUCCESS;
        }

        public eErrorCodes AddProcess()
        {
            Console.WriteLine("AddProcess");
            return eErrorCodes.SUCCESS;
        }

        public void Dispose()
        {
            host.Close();
        }
    }
}

using static PrivoVex.Base.cEnums;
using PrivoVex.Data;
using PrivoVex.Utility;
using System;

public sealed class FirewallRequestDispatcher
{
    private ObjectPool<PooledRequest> _responseCallerPool = null;
    public SyncGate<eErrorCodes> blockAccess = null;
    public SyncGate<eErrorCodes> urlAccess = null;
    /// <summary>
    ///  Creates the request gates and the caller pool
    /// </summary>
    public FirewallRequestDispatcher()
    {
        this.blockAccess = new SyncGate<eErrorCodes>(false);
        this.urlAccess = new SyncGate<eErrorCodes>(false);
        this._responseCallerPool = new ObjectPool<PooledRequest>(AppGlobals.CreatePooledRequest);
    }
    public eErrorCodes RunGuarded<Tinput, Toutput>(Tinput _data, ref SyncGate<Toutput> _limit, Func<Tinput, eErrorCodes> _responseFn, Toutput _defaultValue)
    {
        eErrorCodes ret = eErrorCodes.FAILED;
        // The gate is passed by ref, so a null gate is replaced here and the caller's field then
        // holds the new one.
        if (_limit == null)
            _limit = new SyncGate<Toutput>(false);

        // TryEnterWriteLock(0) does not wait, so a second caller on the same gate gets
        // REQUEST_ALREADY_IN_PROCESS at once instead of queuing behind the running request.
        if (_limit._requestModifier.TryEnterWriteLock(0) == false) { return eErrorCodes.REQUEST_ALREADY_IN_PROCESS; }
        try
        {
            // Defaults are reset before the call, and reset again with _defaultValue if the call
            // does not return SUCCESS.
            _limit.SetDefaultKeysForFailedRequest();
            ret = _responseFn(_data);
            if (ret != eErrorCodes.SUCCESS)
            {
                _limit.SetDefaultKeysForFailedRequest(_defaultValue);
                return ret;
            }
        }
        catch (System.ServiceModel.CommunicationObjectFaultedException)
        {
            // A faulted channel is reported as CLIENT_SERVICE_NOT_RUNNING; any other exception
            // leaves ret at FAILED.
            ret = eErrorCodes.CLIENT_SERVICE_NOT_RUNNING;
            AppGlobals.Logger.log_error("BGF Communication not running");
        }
        catch (Exception exp)
        {
            AppGlobals.Logger.log_error("cResponseCaller::BaseFn : ", exp);
        }
        finally
        {
            // Runs on every path, including early return and exceptions, so a failed or faulted
            // call never leaves the gate held.
            _limit._requestModifier.ExitWriteLock_If_Loockheld();
        }
        return ret;
    }
    /// <summary>
    /// this function is used to notify about the block status
    /// </summary>
    /// <param name="_data">  block data</param>
    /// <param name="_count">  block count</param>
    /// <returns>returns response from communication</returns>
    public eErrorCodes SubmitBlockData(cBlockData _data, cBlockDataCount _count)
    {
        // Stays NONE only if RunGuarded throws before returning, since RunGuarded itself never
        // returns NONE.
        var ret = eErrorCodes.NONE;
        try
        {
            ret = RunGuarded(_data, ref blockAccess, (_input) =>
            {
                // Each call takes its own caller from the pool, and the finally block hands it
                // back even when the call throws.
                var ret_caller = this._responseCallerPool.Get();
                try
                {
                    return ret_caller.BlockResponse(_input, _count);
                }
                finally { RequestRecycler.Recycle(ret_caller); }
            }, eErrorCodes.FAILED);
        }
        catch (Exception excep)
        {
            AppGlobals.Logger.log_error("BlockResponse", excep);
        }
        return ret;
    }

    /// <summary>
    /// this function is used to notify about new allow process
    /// </summary>
    /// <returns>returns response from communication</returns>
    public eErrorCodes SubmitAllowBlockerRequest()
    {
        eErrorCodes ret = eErrorCodes.NONE;
        try
        {
            // This shares blockAccess with SubmitBlockData, so an allow-process request is refused
            // while a block notification is in flight, and the reverse.
            ret = RunGuarded<cAllowBlocker, eErrorCodes>(null as cAllowBlocker, ref blockAccess, BlockResponse, eErrorCodes.FAILED);
        }
        catch (Exception excep)
        {
            AppGlobals.Logger.log_error("AddProcess", excep);
        }
        return ret;
    }

    /// <summary>
    /// this function is used to notify about the url block status
    /// </summary>
    /// <param name="_response"> url block data</param>
    /// <returns>returns response from communication</returns>
    public eErrorCodes SubmitUrlDetails(cURLDetails _response)
    {
        // Runs on urlAccess, a separate gate, so URL details can go out while a block request is
        // running.
        eErrorCodes ret = this.RunGuarded(_response, ref urlAccess, (_input) =>
        {
            var ret_caller = this._responseCallerPool.Get();
            try
            {
                return ret_caller.UrlBlockResponse(_input);
            }
            finally { RequestRecycler.Recycle(ret_caller); }
        }, eErrorCodes.FAILED);
        return ret;
    }
    /// <summary>
    /// this function is used to notify about new allow process
    /// </summary>
    /// <param name="_data">  allow data</param>
    /// <returns>returns response from communication</returns>
    private eErrorCodes BlockResponse(cAllowBlocker _data)
    {
        var ret_caller = this._responseCallerPool.Get();
        try
        {
            // The input is ignored; AddProcess takes no arguments, so the null passed in by
            // SubmitAllowBlockerRequest is never read.
            return ret_caller.AddProcess();
        }
        finally { RequestRecycler.Recycle(ret_caller); }
    }
}

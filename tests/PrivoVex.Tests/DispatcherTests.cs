/*
 * Runs FirewallRequestDispatcher against a ClientService host on a free loopback port, and checks
 * both the results it returns and the state of its two gates. Each test writes the service address
 * into the registry and clears the registry afterwards. The host's opening and closing, and each
 * service call, run on a new thread. WhileHeld keeps a gate's write lock on a further thread, so
 * that a call can find the gate taken.
 */
using System;
using System.Threading;
using PrivoVex.Data;
using PrivoVex.Stubs;
using Xunit;
using static PrivoVex.Base.cEnums;

public class DispatcherTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test picks its own free port and a host
    /// from one test can't answer another.
    /// </summary>
    private readonly string address = "net.tcp://127.0.0.1:" + TestEnv.FreePort() + "/PrivoVex/ClientService";

    public DispatcherTests()
    {
        TestEnv.ClearRegistry();
        // The tests rely on the dispatcher reaching the service through this registry value.
        TestEnv.SetRegistry("urlclientservice", address);
    }

    public void Dispose()
    {
        TestEnv.ClearRegistry();
    }

    private static cBlockData Block(string category) => new cBlockData { sBlockCategory = category, nBlockURL = "http://ads.example/a.js", sProductName = "Browser" };

    /// <summary>
    /// Under Mono, opening a service host leaves an ambient transaction on the thread, as does a
    /// failed call of a WCF client; it would reach the tests that run on that thread later. So
    /// the stand-in and each call run on threads of their own.
    /// </summary>
    private static T OnOwnThread<T>(Func<T> work)
    {
        T result = default(T);
        // The result is written on the worker thread, and Join makes it visible here before it is
        // returned.
        var thread = new Thread(() => result = work());
        thread.Start();
        thread.Join();
        return result;
    }

    private static eErrorCodes Call(Func<eErrorCodes> submit) => OnOwnThread(submit);

    private sealed class Service : IDisposable
    {
        public readonly ClientService Host;

        public Service(string address)
        {
            Host = OnOwnThread(() => new ClientService(address));
        }

        public void Dispose()
        {
            OnOwnThread(() => { Host.Dispose(); return 0; });
        }
    }

    /// <summary>
    /// Holds the gate's write lock on another thread while the action runs.
    /// </summary>
    private static void WhileHeld(PrivoVex.Utility.SyncGate<eErrorCodes> gate, Action action)
    {
        var held = new ManualResetEventSlim();
        var release = new ManualResetEventSlim();
        // ReaderWriterLockSlim ties a write lock to the thread that entered it, so the same thread
        // must also exit it. The holder waits on release so that it keeps the lock for the whole
        // action.
        var holder = new Thread(() => { gate._requestModifier.EnterWriteLock(); held.Set(); release.Wait(); gate._requestModifier.ExitWriteLock(); });
        holder.Start();
        held.Wait();
        try
        {
            action();
        }
        finally
        {
            // This is set in finally, so the holder exits the lock even when an assertion in the
            // action fails, and the gate is free for later calls.
            release.Set();
            holder.Join();
        }
    }

    [Fact]
    public void RequestsReachTheClientService()
    {
        using (var service = new Service(address))
        {
            var dispatcher = new FirewallRequestDispatcher();
            // Two Ads blocks and one Tracker block, sent with a count, an empty count and no
            // count, all succeed, so BlockCount gives 2 and 1.
            Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitBlockData(Block("Ads"), new cBlockDataCount { nAdBlockerCount = 1 })));
            Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitBlockData(Block("Ads"), new cBlockDataCount())));
            Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitBlockData(Block("Tracker"), null)));
            Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitUrlDetails(new cURLDetails { sURL = "http://example.com/" })));
            Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitAllowBlockerRequest()));
            Assert.Equal(2, service.Host.BlockCount("Ads"));
            Assert.Equal(1, service.Host.BlockCount("Tracker"));

            // Missing data is refused by the service and leaves the gate free.
            Assert.Equal(eErrorCodes.INVALID_DATA, Call(() => dispatcher.SubmitBlockData(null, null)));
            Assert.Equal(eErrorCodes.INVALID_DATA, Call(() => dispatcher.SubmitUrlDetails(null)));
            // This succeeds only if the refused calls above left the block gate free.
            Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitBlockData(Block("Ads"), null)));
        }
    }

    [Fact]
    public void AServiceThatIsNotRunningGivesAFailureAndFreesTheGate()
    {
        var dispatcher = new FirewallRequestDispatcher();
        // No host listens on the port yet, so the calls fail.
        Assert.Equal(eErrorCodes.FAILED, Call(() => dispatcher.SubmitBlockData(Block("Ads"), null)));
        Assert.Equal(eErrorCodes.FAILED, Call(() => dispatcher.SubmitUrlDetails(new cURLDetails())));
        foreach (var gate in new[] { dispatcher.blockAccess, dispatcher.urlAccess })
        {
            // A zero timeout makes TryEnterWriteLock report at once whether a failed call left the
            // lock held. The lock is released straight away so that the gate stays usable.
            Assert.True(gate._requestModifier.TryEnterWriteLock(0));
            gate._requestModifier.ExitWriteLock();
        }

        // Once the service runs, the same dispatcher reaches it.
        using (new Service(address))
            Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitAllowBlockerRequest()));
    }

    [Fact]
    public void ACallWhileItsGateIsHeldIsRefused()
    {
        using (new Service(address))
        {
            var dispatcher = new FirewallRequestDispatcher();
            WhileHeld(dispatcher.blockAccess, () =>
            {
                // SubmitAllowBlockerRequest uses the same gate as block data, so both calls are
                // refused.
                Assert.Equal(eErrorCodes.REQUEST_ALREADY_IN_PROCESS, Call(() => dispatcher.SubmitBlockData(Block("Ads"), null)));
                Assert.Equal(eErrorCodes.REQUEST_ALREADY_IN_PROCESS, Call(() => dispatcher.SubmitAllowBlockerRequest()));
                // URL details go through their own gate.
                Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitUrlDetails(new cURLDetails { sURL = "http://example.com/" })));
            });
            WhileHeld(dispatcher.urlAccess, () => Assert.Equal(eErrorCodes.REQUEST_ALREADY_IN_PROCESS, Call(() => dispatcher.SubmitUrlDetails(new cURLDetails()))));
            // With both gates released, a block call goes through again.
            Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitBlockData(Block("Ads"), null)));
        }
    }
}

using System;
using System.Runtime.Remoting.Channels;
using Quavito.RemoteComm;
using Xunit;

namespace LIS.Tests.Libraries
{
    // The LIS and AlleNia each host one end on their fixed ports (3003 and 3001); the tests host
    // both in turn in this process, so they must not overlap with other remoting tests.
    [Collection("Remoting")]
    public class RemoteCommTests
    {
        [Fact]
        public void LisStateReachesAlleNiaServer()
        {
            // Nullable, so that Assert.True fails on null if no message arrived.
            bool? received = null;
            MessageEventHandlerComm handler = isLabStart => received = isLabStart;
            CommObjectComm.MessageEvent += handler;
            try
            {
                RemoteInterface.SetServiceComm();
                string ip = "127.0.0.1";
                // The assert that follows needs the handler to have run by the time SetMessage
                // returns.
                RemoteInterface.GetCommObjComm(ref ip).SetMessage(true);
                Assert.True(received);
            }
            finally
            {
                CommObjectComm.MessageEvent -= handler;
                // Unregistering the channel named "tcp" frees it for the next test's SetService
                // call.
                ChannelServices.UnregisterChannel(ChannelServices.GetChannel("tcp"));
            }
        }

        [Fact]
        public void AlleNiaSampleNoticeReachesLisServer()
        {
            EventData received = null;
            MessageEventHandlerLab handler = data => received = data;
            CommObjectLab.MessageEvent += handler;
            try
            {
                RemoteInterface.SetServiceLab();
                string ip = "127.0.0.1";
                DateTime inspect = new DateTime(2026, 1, 2);
                // Every field checked below is set here, so each one must cross the call intact.
                RemoteInterface.GetCommObjLab(ref ip).SetMessage(new EventData { ItemType = 1, MachineName = "BC-5000Vet", SampleId = "17", InspectDate = inspect });
                Assert.Equal("17", received.SampleId);
                Assert.Equal("BC-5000Vet", received.MachineName);
                Assert.Equal(inspect, received.InspectDate);
            }
            finally
            {
                CommObjectLab.MessageEvent -= handler;
                ChannelServices.UnregisterChannel(ChannelServices.GetChannel("tcp"));
            }
        }
    }
}

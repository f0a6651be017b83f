/*
 * Runs the updater's static calls with no helper available: the subscription check, the status
 * query, the file detail query and the status-to-text mapping. The tests share no state of their
 * own and need no set-up, so they can run in any order.
 */
using System.Text;
using Xunit;

namespace ROTTLauncher.Tests
{
    // No workshop helper DLL is present here, so every call takes the path for a missing helper.
    public class ROTTSteamUGCUpdaterTests
    {
        [Fact]
        public void WithoutTheHelperTheWorkshopSyncFinishesAtOnce()
        {
            Assert.False(ROTTSteamUGCUpdater.IsApplicationSubscribedOnSteam());

            // A full 100 progress with doneAndReady true and an OK status lets a caller waiting on
            // the sync carry on at once.
            ROTTSteamUGCUpdater.QueryUpdatingStatus(out double progress, out bool doneAndReady, out ROTTSteamUGCUpdater.UpdatingStatus status, out bool critical);
            Assert.Equal(100, progress);
            Assert.True(doneAndReady);
            Assert.Equal(ROTTSteamUGCUpdater.UpdatingStatus.OK, status);
            Assert.False(critical);
        }

        [Fact]
        public void WithoutTheHelperFileDetailsZeroTheCountersAndLeaveTheBuffers()
        {
            StringBuilder title = new StringBuilder("title", 2048);
            StringBuilder fileName = new StringBuilder("file", 2048);

            // Each buffer's length is passed as its capacity less one, 2047 here.
            ROTTSteamUGCUpdater.QueryProcessedFileDetails(title, title.Capacity - 1, fileName, fileName.Capacity - 1, out int index, out int count);

            Assert.Equal(0, index);
            Assert.Equal(0, count);
            // The buffers keep their starting text, so nothing was written to them.
            Assert.Equal("title", title.ToString());
            Assert.Equal("file", fileName.ToString());
        }

        [Fact]
        public void StatusCodesReadAsMessages()
        {
            Assert.Equal("Failed to download subcribed item", ROTTSteamUGCUpdater.UpdatingStatusToHumanReadableString(ROTTSteamUGCUpdater.UpdatingStatus.FailedToDownloadSubcribedItem));
            // A code that the mapper does not recognise reads as the generic message.
            Assert.Equal("Unknown status code", ROTTSteamUGCUpdater.UpdatingStatusToHumanReadableString((ROTTSteamUGCUpdater.UpdatingStatus)11));
        }
    }
}

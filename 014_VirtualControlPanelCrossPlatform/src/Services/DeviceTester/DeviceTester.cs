using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.AccessManager;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.Events;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.Products;

namespace VirtualControlPanel.CrossPlatform.Services.DeviceTester
{
    /// <summary>
    /// This class execute device query list and check that the actual device retrieved from the device is the suupose to be device
    /// </summary>
    public class DeviceTester
    {
        /// <summary>
        /// Devices whose reported IDN exactly matched the expected one; reported once all tests are
        /// done.
        /// </summary>
        List<IDevicePropModel> Passed;
        /// <summary>
        /// Consumed from the front, so the tester can run only once per instance.
        /// </summary>
        List<IDevicePropModel> Tests;
        IDevicePropModel CurrentConnected;
        IDevicePropModel CurrentTest;
        IDeviceAccess Manager;

        public delegate void TestCompleteEventHanlder(object sender, TestCompleteEventArgs eventArgs);

        public TestCompleteEventHanlder TestCompleteEvent;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tests">List of devices to test</param>
        /// <param name="cuurent">Currect device that open the popup, if null means that its ok to query all the devices in the list. defualt value is null.</param>
        public DeviceTester(IEnumerable<IDevicePropModel> tests, IDevicePropModel cuurent = null)
        {
            // Copied so removing tested entries does not change the caller's sequence.
            Tests = tests.ToList();
            CurrentConnected = cuurent;
            Passed = new List<IDevicePropModel>();
        }

        /// <summary>
        /// Start the checking, open communication with the first device ane check that the answer from the device is correct
        /// </summary>
        public void StartTest()
        {
            TestNextDevice();
        }

        void TestNextDevice()
        {
            // With an empty list the completion event fires right away, with no devices passed.
            if (Tests.Count() > 0)
            {
                CurrentTest = Tests[0];
                Tests.RemoveAt(0);

                // The device already connected is skipped and never added to Passed, so it must
                // not be queried a second time.
                if (!IsCurrentConnectedDevice(CurrentTest))
                {
                    TestDeviceAvailability();
                }
                else
                {
                    // Skipping on a new thread stops the call stack from growing when many
                    // consecutive entries are skipped; the completion event may therefore be
                    // raised on a worker thread.
                    new System.Threading.Thread(() => { TestNextDevice(); }).Start();
                }
            }
            else
            {
                PublishTestCompleteEvent(new TestCompleteEventArgs(Passed));
            }
        }

        /// <summary>
        /// Execute QueryIDN command in order to retrieve actual model number
        /// </summary>
        /// <param name="receivedMessage">Received Message</param>
        private void QueryIDNTestCallback(IReceivedMessage receivedMessage)
        {
            // Unsubscribe and release the access first, so a late fatal error cannot move on to
            // the next device a second time.
            Manager.FatalError -= FireOnTestFatalError;
            AccessHelper.Remove(Manager.Key);


            if (receivedMessage != null)
            {
                var queryMessage = receivedMessage as ReceivedQueryMessage;

                if (queryMessage != null)
                {
                    // Compare the retrieved model number with the model number that should be connected

                    var actualIDN = queryMessage.GetAnswer();

                    // Empty, whitespace or non-query answers count as failed, not as errors.
                    if (!string.IsNullOrEmpty(actualIDN) && !string.IsNullOrWhiteSpace(actualIDN))
                    {
                        // Ordinal, case-sensitive match against the expected IDN.
                        if (string.Equals(CurrentTest.IDN, actualIDN))
                        {
                            Passed.Add(CurrentTest);
                        }
                    }
                }
            }

            // Move to next test
            TestNextDevice();
        }

        /// <summary>
        /// Start query IDN command. In order to check that the actual device exist and IDN is valid
        /// </summary>
        async void TestDeviceAvailability()
        {
            // Async void: exceptions from this await are not seen by StartTest, and testing
            // proceeds through callbacks only.
            Manager = await AccessHelper.GetDeviceAccess(CurrentTest.Address, CurrentTest.DeviceProperties, false);

            if (Manager != null)
            {
                Manager.FatalError += FireOnTestFatalError;

                Manager.Programming.QueryIDN(new MessageOptions(QueryIDNTestCallback, true));
            }
            else
            {
                // A device that cannot be opened counts as failed and testing continues.
                TestNextDevice();
            }
        }

        /// <summary>
        /// Fire if somthing went worng when trying to connect to the device, for example timeout
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FireOnTestFatalError(object sender, FatalErrorEvent e)
        {
            // Uses the Manager field, which holds whichever device is currently under test.
            AccessHelper.Remove(Manager.Key);
            Manager.FatalError -= FireOnTestFatalError;

            TestNextDevice();
        }

        /// <summary>
        /// Check if the connected device is the tested device so we should not execute test on a connected device
        /// </summary>
        /// <param name="testedDevice">Device that should be tested</param>
        /// <returns>True if the tested device equal to the connected device</returns>
        private bool IsCurrentConnectedDevice(IDevicePropModel testedDevice)
        {
            // Both the multi-drop identity and the address must match for a device to count as the
            // open one.
            return CurrentConnected != null
                && testedDevice != null
                && ProductResolver.IsTheSameMultiDrop(testedDevice.DeviceProperties, CurrentConnected.DeviceProperties)
                && testedDevice.Address == CurrentConnected.Address;
        }

        private void PublishTestCompleteEvent(TestCompleteEventArgs e)
        {
            TestCompleteEvent?.Invoke(this, e);
        }
    }
}

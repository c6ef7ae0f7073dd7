/*
 * Polls a DC device for faults on the BaseSampler timer and writes each fault to the friendly
 * logger as a timestamped error entry. For non-SCPI languages it queries the system error queue
 * and logs any reply other than the no-error reply. For SCPI it queries the questionable condition
 * status and decodes it through a series-specific fault register into error strings.
 * HasAllQueriesReceived keeps at most one fault query outstanding: the tick clears it and each
 * callback sets it again, whatever the reply.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.CrossPlatform.Models.RegisterTree;

using FenleVik.CoreHelpers.BootstrapCore;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.CrossPlatform.Models.RegisterTree.FaultRegister.GEN;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.CrossPlatform.Services.FriendlyLogger;

namespace VirtualControlPanel.CrossPlatform.Services.Samplers
{
    public class FaultDCSampler : BaseSampler
    {
        /// <summary>
        /// Exact reply text that the system error path treats as no error; the comparison is a
        /// plain string equality.
        /// </summary>
        private const string NoErrorMessageBySCPI = "0,\"No error\"";            

        private ELanguage Language;
        private ESeries Series;
        private IFriendlyLogger FriendlyLogger;
        private IRegister Register;
        private IDCProgramming Programming;

        public FaultDCSampler(IDCProgramming programming, ESeries series)
        {
            this.Series = series;
            this.Programming = programming;
            // Read once, so the branch chosen in TimerFunction stays fixed for this sampler's
            // lifetime.
            this.Language = this.Programming.GetLanguage();            

            this.FriendlyLogger = ContainerManager.Resolve<IFriendlyLogger>();
            this.Callback = new TimerCallback(this.TimerFunction);

            // The fault register is set only for these three series. For any other series Register
            // stays null, so the SCPI path in FLTCallback does not decode the reply.
            if (this.Series == ESeries.Genesys)
            {
                this.Register = new GenesysGENFaultRegister();
            }
            else if (this.Series == ESeries.GenesysPlusDC)
            {
                this.Register = new GenesysPlusGENFaultRegister();
            }            
            else if (this.Series == ESeries.ZPlus)
            {
                this.Register = new ZPlusGENFaultRegister();
            }
        }

        protected override TimerCallback Callback { get; set; }

        /// <summary>
        /// Sends nothing while the previous query is unanswered. Nothing here calls UpdateInterval,
        /// so the period stays at the 2000 ms default and a slow reply just skips ticks.
        /// </summary>
        private void TimerFunction(object e)
        {
            if(this.HasAllQueriesReceived)
            {
                this.HasAllQueriesReceived = false;
                //There is no ":system:error:all?" command in scpi
                if(this.Language != ELanguage.SCPI)
                {
                    this.Programming.QuerySYSTemERRor(new MessageOptions(this.SystErrCallback));
                }
                else
                {
                    this.Programming.QuerySTATusQUEStionableCONDition(new MessageOptions(this.FLTCallback));
                }
            }
        }

        private void FLTCallback(IReceivedMessage receivedMessage)
        {
            if (receivedMessage is ReceivedQueryMessage receivedFLT)
            {
                string fltResult = receivedFLT.GetAnswer();
                // UpdateRegister returns the errors decoded from the reply. Blank strings among
                // them are skipped, and the rest are logged with the local time of handling, not
                // the message's read time.
                if(this.Register != null && !string.IsNullOrEmpty(fltResult) && !string.IsNullOrWhiteSpace(fltResult))
                {                    
                    IEnumerable<string> exceptions = this.Register.UpdateRegister(fltResult);
                    foreach(string error in exceptions)
                    {
                        if(!string.IsNullOrWhiteSpace(error) && !string.IsNullOrEmpty(error))
                        {
                            this.FriendlyLogger.AddEntry(new ErrorEntry(error, DateTime.Now));
                        }
                    }
                }                
            }

            // Set outside the type check, so a non-query reply still lets the next tick query
            // again.
            this.HasAllQueriesReceived = true;
        }

        private void SystErrCallback(IReceivedMessage receivedMessage)
        {
            if (receivedMessage is ReceivedQueryMessage receivedSystErr)
            {
                string answer = receivedSystErr.GetAnswer();
                // Blank answers and the exact no-error reply are not logged.
                if (!string.IsNullOrEmpty(answer) && !string.IsNullOrWhiteSpace(answer) && answer != NoErrorMessageBySCPI)
                {                    
                    this.FriendlyLogger.AddEntry(new ErrorEntry(answer, DateTime.Now));
                }
            }
            this.HasAllQueriesReceived = true;
        }       
    }    
}

using System.Collections.Generic;
using VirtualControlPanel.Communications.Simulator.Models;
using VirtualControlPanel.Communications.Simulator.Models.MessageHandlers;

namespace VirtualControlPanel.Communications.Simulator.Interfaces
{
    /// <summary>
    /// Representation of a simulated model.
    /// </summary>
    public interface IModel
    {
        /// <summary>
        /// Gets a value indicating whether the simulator should respond or not to messages
        /// </summary>
        bool ShouldRespond { get; }

        /// <summary>
        /// Supplies the message handlers this model uses to answer incoming messages; the returned
        /// sequence may be enumerated by the simulator each time it needs the handlers.
        /// </summary>
        IEnumerable<MessageHandler> GetHandlers();

        /// <summary>
        /// Checks if the simulated model is active.
        /// This method only makes sense for models that need to be kept active or not.
        /// Most model don't need this behaviour and therefore can return false.
        /// The cases where this method should be used are for example: The THX3019
        /// This model behaviour could be summarised this way:
        /// In step mode, the x-ray source is active permanently, so this method should return
        /// true all the time. In non step mode, the x-ray source must be deactivated when 30 seconds
        /// pass since the last active command was sent and the only way to keep a
        /// THX3019 active out of step mode is to send an active command every time
        /// less than 30 seconds pass, in such a way to not consider that the operator stopped
        /// working and so it makes sense to turn off the x-ray source.
        /// </summary>
        /// <returns>True if the simulated model is active</returns>
        bool IsActive();

        /// <summary>
        /// Informs the model that the simulation has been started
        /// </summary>
        void StartSimulation();

        /// <summary>
        /// Informs the model the simulation has finished
        /// </summary>
        void StopSimulation();
    }
}

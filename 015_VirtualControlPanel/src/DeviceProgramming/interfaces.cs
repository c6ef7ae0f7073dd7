/*
 * Declares the internal contracts for device programming. ICommandSet and IStatusReader produce
 * IProgramContent objects, each holding a command string, pre and post delays, and a language.
 * IStatusReader.CreateValidator returns a ValidateReceivedMessageCallback that takes an
 * IValidateReceivedMessage, and IRoutableMessage exposes its IStatusReader through
 * GetStatusReader. IMessageRouter takes set, query and response messages, each with a Guid key. It
 * returns ITimestampedMessage objects that carry write and read times and, through IPCObject, a
 * priority. The delegates give typed slots for passing these steps around as values.
 */
namespace DeviceProgramming
{
    using System;
    using System.Collections.Generic;
    using VirtualControlPanel.DeviceAccess;
    using VirtualControlPanel.DeviceAccess.Events;
    using VirtualControlPanel.DeviceAccess.InternalMessages;
    using VirtualControlPanel.DeviceAccess.ProducerConsumer;
    using VirtualControlPanel.DeviceAccess.PublicMessages;

    /// <summary>
    /// Returns nothing, so an implementation can report back only through the
    /// IValidateReceivedMessage it is given, for example with SetAnswer, or through other side
    /// effects.
    /// </summary>
    internal delegate void ValidateReceivedMessageCallback(IValidateReceivedMessage receivedMessage);

    /// <summary>
    /// A yes-or-no test over a raw byte buffer; any method that takes a byte[] and returns a bool
    /// can be bound to it.
    /// </summary>
    internal delegate bool ByteArrayPredicate(byte[] data);

    /// <summary>
    /// Has the same shape as CallBackFatalError, but C# treats the two as distinct delegate types,
    /// so an instance of one cannot be assigned to the other without wrapping it.
    /// </summary>
    internal delegate void VoidCallback();

    /// <summary>
    /// LoadContent and LoadDefaultContent both yield IProgramContent, so a caller can handle either
    /// result through the same interface.
    /// </summary>
    internal interface IStatusReader
    {
        IProgramContent LoadContent();
        IProgramContent LoadDefaultContent();
        /// <summary>
        /// IsReady and IsEnabled are separate checks, so an implementation may report one true and
        /// the other false.
        /// </summary>
        bool IsReady();
        bool IsEnabled();
        /// <summary>
        /// Returns a validator delegate instead of validating directly, so the caller can keep it
        /// and invoke it on each IValidateReceivedMessage as replies arrive.
        /// </summary>
        ValidateReceivedMessageCallback CreateValidator();
    }

    /// <summary>
    /// Every member returns an IProgramContent, and members differ only in their input: none, one
    /// string, or an IEnumerable&lt;string&gt; for several values.
    /// </summary>
    internal interface ICommandSet
    {
        IProgramContent Command001(string value);
        IProgramContent Command002();
        IProgramContent Command003(string value);
        IProgramContent Command004(string value);
        IProgramContent Command005();
        IProgramContent Command006(string value);
        IProgramContent Command007(string value);
        IProgramContent Command008();
        IProgramContent Command009();
        IProgramContent Command010();
        IProgramContent Command011();
        IProgramContent Command012();
        IProgramContent Command013();
        IProgramContent Command014();
        IProgramContent Command015();
        IProgramContent Command016();
        IProgramContent Command017();
        IProgramContent Command018();
        IProgramContent Command019();
        IProgramContent Command020();
        IProgramContent Command021();
        IProgramContent Command022(string value);
        IProgramContent Command023(string value);
        IProgramContent Command024(string value);
        IProgramContent Command025(string value);
        IProgramContent Command026();
        IProgramContent Command027();
        IProgramContent Command028();
        IProgramContent Command029(string value);
        IProgramContent Command030(string value);
        IProgramContent Command031();
        IProgramContent Command032(string value);
        IProgramContent Command033();
        IProgramContent Command034(string value);
        IProgramContent Command035(string value);
        IProgramContent Command036(string value);
        IProgramContent Command037(string value);
        IProgramContent Command038();
        IProgramContent Command039();
        IProgramContent Command040();
        IProgramContent Command041(string value);
        IProgramContent Command042(string value);
        IProgramContent Command043(string value);
        IProgramContent Command044(string value);
        IProgramContent Command045();
        IProgramContent Command046(string value);
        IProgramContent Command047(string value);
        IProgramContent Command048(string value);
        IProgramContent Command049(string value);
        IProgramContent Command050(string value);
        IProgramContent Command051(string value);
        IProgramContent Command052();
        IProgramContent Command053();
        IProgramContent Command054();
        IProgramContent Command055();
        IProgramContent Command056();
        IProgramContent Command057();
        IProgramContent Command058();
        IProgramContent Command059();
        IProgramContent Command060();
        IProgramContent Command061();
        IProgramContent Command062();
        IProgramContent Command063();
        IProgramContent Command064(string value);
        IProgramContent Command065(string value);
        IProgramContent Command066(string value);
        IProgramContent Command067(string value);
        IProgramContent Command068(string value);
        IProgramContent Command069(string value);
        IProgramContent Command070(string value);
        IProgramContent Command071(string value);
        IProgramContent Command072(string value);
        IProgramContent Command073(string value);
        IProgramContent Command074(string value);
        IProgramContent Command075(string value);
        IProgramContent Command076(string value);
        IProgramContent Command077(string value);
        IProgramContent Command078(string value);
        IProgramContent Command079(string value);
        IProgramContent Command080(string value);
        IProgramContent Command081();
        IProgramContent Command082();
        IProgramContent Command083();
        IProgramContent Command084();
        IProgramContent Command085();
        IProgramContent Command086();
        IProgramContent Command087();
        IProgramContent Command088();
        IProgramContent Command089();
        IProgramContent Command090();
        IProgramContent Command091();
        IProgramContent Command092();
        IProgramContent Command093();
        IProgramContent Command094();
        IProgramContent Command095();
        IProgramContent Command096();
        IProgramContent Command097();
        IProgramContent Command098();
        IProgramContent Command099();
        IProgramContent Command100();
        IProgramContent Command101();
        IProgramContent Command102();
        IProgramContent Command103();
        IProgramContent Command104();
        IProgramContent Command105();
        IProgramContent Command106();
        IProgramContent Command107();
        IProgramContent Command108();
        IProgramContent Command109();
        IProgramContent Command110(string value);
        IProgramContent Command111(string value);
        IProgramContent Command112(string value);
        /// <summary>
        /// The sequence variants take an IEnumerable, which may be lazily produced, so an
        /// implementation that enumerates it twice would run its source twice.
        /// </summary>
        IProgramContent Command113(IEnumerable<string> values);
        IProgramContent Command114();
        IProgramContent Command115(IEnumerable<string> values);
        IProgramContent Command116();
        IProgramContent Command117(IEnumerable<string> values);
        IProgramContent Command118();
        IProgramContent Command119(string value);
        IProgramContent Command120(string value);
        IProgramContent Command121(string value);
        IProgramContent Command122(string value);
        IProgramContent Command123(string value);
        IProgramContent Command124(string value);
        IProgramContent Command125(string value);
        IProgramContent Command126(string value);
        IProgramContent Command127(string value);
        IProgramContent Command128(IEnumerable<string> values);
        IProgramContent Command129();
        IProgramContent Command130(IEnumerable<string> values);
        IProgramContent Command131();
        IProgramContent Command132(IEnumerable<string> values);
        IProgramContent Command133();
        IProgramContent Command134(string value);
        IProgramContent Command135();
        IProgramContent Command136();
        IProgramContent Command137();
        IProgramContent Command138();
        IProgramContent Command139();
        IProgramContent Command140();
        IProgramContent Command141();
        IProgramContent Command142();
        IProgramContent Command143();
        IProgramContent Command144();
        IProgramContent Command145();
        IProgramContent Command146();
        IProgramContent Command147();
        IProgramContent Command148();
        IProgramContent Command149(string value);
        IProgramContent Command150(string value);
        IProgramContent Command151();
        IProgramContent Command152();
        IProgramContent Command153();
        IProgramContent Command154();
        IProgramContent Command155();
        IProgramContent Command156();
        IProgramContent Command157(string value);
        IProgramContent Command158(string value);
        IProgramContent Command159(string value);
        IProgramContent Command160(string value);
        IProgramContent Command161(string value);
        IProgramContent Command162(string value);
        IProgramContent Command163(string value);
        IProgramContent Command164();
        IProgramContent Command165();
        IProgramContent Command166();
        IProgramContent Command167(string value);
        IProgramContent Command168(string value);
        IProgramContent Command169(string value);
        IProgramContent Command170(string value);
        IProgramContent Command171(string value);
        IProgramContent Command172(string value);
        IProgramContent Command173();
        IProgramContent Command174(string value);
        IProgramContent Command175(string value);
        /// <summary>
        /// This is the only optional parameter in the set. C# takes the default from the type used
        /// at the call site, so a call through this interface passes null even if an implementing
        /// class declares a different default.
        /// </summary>
        IProgramContent Command176(string value = null);
        IProgramContent Command177();
        IProgramContent Command178(string value);
        IProgramContent Command179(string value);
        IProgramContent Command180(string value);
        IProgramContent Command181(string value);
        IProgramContent Command182();
        IProgramContent Command183();
        IProgramContent Command184();
        IProgramContent Command185();
        IProgramContent Command186();
        IProgramContent Command187();
        IProgramContent Command188();
        IProgramContent Command189();
        IProgramContent Command190();
        IProgramContent Command191();
        IProgramContent Command192();
        IProgramContent Command193();
        IProgramContent Command194();
        IProgramContent Command195();
        IProgramContent Command196();
        IProgramContent Command197();
        IProgramContent Command198();
        IProgramContent Command199();
        IProgramContent Command200();
        IProgramContent Command201();
        IProgramContent Command202();
        IProgramContent Command203();
        IProgramContent Command204();
        IProgramContent Command205();
        IProgramContent Command206();
        IProgramContent Command207();
        IProgramContent Command208();
        IProgramContent Command209();
        IProgramContent Command210();
        IProgramContent Command211();
        IProgramContent Command212();
        IProgramContent Command213();
        IProgramContent Command214();
        IProgramContent Command215();
        IProgramContent Command216();
        IProgramContent Command217();
        IProgramContent Command218();
        IProgramContent Command219();
        IProgramContent Command220();
        IProgramContent Command221();
        IProgramContent Command222();
        IProgramContent Command223();
        IProgramContent Command224();
        IProgramContent Command225();
        IProgramContent Command226();
        IProgramContent Command227();
        IProgramContent Command228();
        IProgramContent Command229();
        IProgramContent Command230(string value);
        IProgramContent Command231();
        IProgramContent Command232(string value);
        IProgramContent Command233();
        IProgramContent Command234();
        IProgramContent Command235();
        IProgramContent Command236();
        IProgramContent Command237(string value);
        IProgramContent Command238();
        IProgramContent Command239();
        IProgramContent Command240();
        IProgramContent Command241(string value);
        IProgramContent Command242();
        IProgramContent Command243();
        IProgramContent Command244();
    }

    /// <summary>
    /// Extends IPCObject, so every timestamped message also reports a priority through GetPriority,
    /// which has the same shape that PriorityProvider wraps.
    /// </summary>
    internal interface ITimestampedMessage : IPCObject
    {
        void Flush();
        /// <summary>
        /// WriteTime and ReadTime are each an overloaded pair in place of a property: the overload
        /// with no argument returns the value, and the DateTime overload stores it.
        /// </summary>
        DateTime WriteTime();
        void WriteTime(DateTime writeTime);
        DateTime ReadTime();
        void ReadTime(DateTime readTime);
    }

    /// <summary>
    /// Combines ISendMessage, IMessage and IPCObject, so a routable message can be passed wherever
    /// any of those three is expected, including the parameter of IMessageRouter.RouteRoutable.
    /// </summary>
    internal interface IRoutableMessage : ISendMessage, IMessage, IPCObject
    {
        /// <summary>
        /// Gives access to the IStatusReader tied to this message, and through its CreateValidator
        /// to a ValidateReceivedMessageCallback.
        /// </summary>
        IStatusReader GetStatusReader();
        StateFlags Route();
        bool IsRoutable();
        /// <summary>
        /// The retry count is a plain int, and the signature sets no bound, so callers should not
        /// assume it is non-negative.
        /// </summary>
        int GetRetryCount();
    }

    /// <summary>
    /// Hands a handler the raw bytes together with a RetestMessage in a single call.
    /// </summary>
    internal delegate void ByteMessageHandler(byte[] data, RetestMessage message);

    /// <summary>
    /// Has the same shape as IIOAccess.ReadData, so that method can be bound to this delegate
    /// directly. The ref parameter lets the callee replace the caller's array, not only fill it, so
    /// callers must read the variable again after the call.
    /// </summary>
    internal delegate bool ReadBufferCallback(ref byte[] buffer);

    /// <summary>
    /// Has the same shape as IPCObject.GetPriority, so a message's GetPriority can be passed as a
    /// PriorityProvider.
    /// </summary>
    internal delegate int PriorityProvider();

    internal interface IMessageRouter
    {
        /// <summary>
        /// Each of the three routes that return ITimestampedMessage takes a Guid key. This is the
        /// same type as IBaseDeviceAccess.Key and the key parameter of
        /// IMessagesEngine.HandleRequest.
        /// </summary>
        ITimestampedMessage RouteSetMessage(SetMessage message, Guid key);
        ITimestampedMessage RouteQueryMessage(QueryMessage message, Guid key);
        ITimestampedMessage RouteResponse(RetestMessage message, Guid key);
        /// <summary>
        /// RouteRoutable takes no key and returns an ISendMessage rather than an
        /// ITimestampedMessage.
        /// </summary>
        ISendMessage RouteRoutable(IRoutableMessage message);
        void Reset();
        /// <summary>
        /// Error handlers are registered through these methods instead of a C# event, so pair each
        /// Subscribe with an Unsubscribe for the same handler to stop receiving errors.
        /// </summary>
        void SubscribeMessageProcessError(MessageProcessErrorEventHandler handler);
        void UnsubscribeMessageProcessError(MessageProcessErrorEventHandler handler);
    }

    internal interface IProgramContent
    {
        /// <summary>
        /// SetContent stores the command string that GetContent later returns.
        /// </summary>
        void SetContent(string command);
        string GetContent();
        /// <summary>
        /// The delays come back as plain ints, and the signature states no unit, so check the
        /// implementation before treating them as milliseconds.
        /// </summary>
        int GetPostDelay();
        int GetPreDelay();
        /// <summary>
        /// Fully qualified because this file has no using directive for
        /// VirtualControlPanel.Products.Enums.
        /// </summary>
        VirtualControlPanel.Products.Enums.ELanguage GetLanguage();
    }
}

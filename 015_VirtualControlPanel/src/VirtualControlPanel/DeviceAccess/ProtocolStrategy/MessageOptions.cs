namespace VirtualControlPanel.DeviceAccess.ProtocolStrategy
{
    /// <summary>
    /// the content parser sending message option.
    /// </summary>
	public class MessageOptions
	{
        /// <summary>
        /// Both delays are nullable so that "not set" stays distinct from an explicit zero delay.
        /// </summary>
        private int? _postDelay;
        private int? _preDelay;
        private bool _isInteractive;
        /// <summary>
        /// Lower values are not enforced anywhere here; every constructor defaults this to
        /// int.MaxValue.
        /// </summary>
        private int _priority;
        /// <summary>
        /// Internal only, so code outside the assembly cannot suppress response handling.
        /// </summary>
        private bool _ignoreResponse;
        private ReceivedMessageCallback _callback;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageOptions"/> class.
        /// </summary>
		public MessageOptions()
		{
            Callback = null;
            // Every constructor sets Priority to int.MaxValue, so options built without an
            // explicit priority share the same default.
            Priority = int.MaxValue;
            IsInteractive = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageOptions" /> class.
        /// </summary>
        /// <param name="postDelay">The post delay.</param>
        /// <param name="IsInteractive">Defines if the message to be sent is initiated by an user interaction in the virtual panel.</param>
		public MessageOptions(int postDelay, bool IsInteractive)
		{
            Callback = null;
            Priority = int.MaxValue;

            // The parameter shadows the property, so the property must be assigned through this.;
            // without it the parameter would just assign to itself.
            this.IsInteractive = IsInteractive;
            // Only this constructor sets PostDelay; all the others leave both delays null.
            PostDelay = postDelay;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageOptions"/> class.
        /// </summary>
        /// <param name="IsInteractive">Defines if the message to be sent is initiated by an user interaction in the virtual panel.</param>
        public MessageOptions(bool IsInteractive)
        {
            Callback = null;
            Priority = int.MaxValue;

            this.IsInteractive = IsInteractive;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageOptions"/> class.
        /// </summary>
        /// <param name="callback">The callback.</param>
        public MessageOptions(ReceivedMessageCallback callback)
		{
            // A null callback is accepted and stored as is.
            Callback = callback;
            Priority = int.MaxValue;
            IsInteractive = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageOptions" /> class.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="IsInteractive">Defines if the message to be sent is initiated by an user interaction in the virtual panel.</param>
        public MessageOptions(ReceivedMessageCallback callback, bool IsInteractive)
        {
            Callback = callback;
            Priority = int.MaxValue;
            this.IsInteractive = IsInteractive;
        }

        /// <summary>
        /// Delay after the message is sent, in millseconds
        /// </summary>
        public int? PostDelay
        {
            get { return _postDelay; }
            set { _postDelay = value; }
        }

        /// <summary>
        /// Delay before the message is sent, in millseconds
        /// </summary>
        /// <value>
        /// The delay.
        /// </value>
        public int? PreDelay
        {
            get { return _preDelay; }
            set { _preDelay = value; }
        }

        /// <summary>
        /// Defines if the message to be sent was initiated by an user interaction in the virtual panel.
        /// This status might be used by command priority mechanism
        /// such as sending it on the front of an FIFO message sending queue
        /// </summary>
        public bool IsInteractive
        {
            get { return _isInteractive; }
            set { _isInteractive = value; }
        }

        /// <summary>
        /// The priority takes effect only IsInteractive is set to true.
        /// </summary>
        /// <value>
        /// The priority.
        /// </value>
        public int Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the response is ignored.
        /// </summary>
        internal bool IsSuppressedFlag()
        {
            return _ignoreResponse;
        }

        /// <summary>
        /// Sets a value indicating whether the response is ignored.
        /// </summary>
        internal void SetSuppressedFlag(bool value)
        {
            _ignoreResponse = value;
        }

        /// <summary>
        /// Gets or sets the callback.
        /// </summary>
        /// <value>
        /// The callback.
        /// </value>
        public ReceivedMessageCallback Callback
        {
            get { return _callback; }
            set { _callback = value; }
        }

	}
}

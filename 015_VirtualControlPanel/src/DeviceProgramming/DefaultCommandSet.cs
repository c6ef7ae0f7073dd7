/*
 * Supplies the default command texts for the numbered command slots of CommandFactoryBase. Each
 * override turns a cached string, sometimes with the caller's value appended, into an
 * IProgramContent through BuildCommand or BuildDefaultCommand. The constructor gives the base the
 * default ELanguage value, a post delay of 50 and a pre delay of 0; how these reach the built
 * commands is decided by the base builders. The class keeps no state of its own beyond these
 * constants, so repeated calls to a slot pass the same text to the base.
 */
namespace DeviceProgramming;

using Strings;
using VirtualControlPanel.Products.Enums;

internal class DefaultCommandSet : CommandFactoryBase
{
    /// <summary>
    /// Post delay handed to the base for this whole command set; its unit is whatever the base and
    /// the send path use.
    /// </summary>
    private const int DefaultPostDelay = 50;

    /// <summary>
    /// Pre delay handed to the base for this whole command set.
    /// </summary>
    private const int DefaultPreDelay = 0;


    /// <summary>
    /// default(ELanguage) is the enum's zero value, not a language looked up at run time.
    /// </summary>
    public DefaultCommandSet() : base(default(ELanguage), DefaultPostDelay, DefaultPreDelay)
    {
    }
    /// <summary>
    /// Parameterised slots append value directly, with no separator: a prefix "AB" and a value "12"
    /// give "AB12". A null value leaves only the prefix, because string concatenation treats null
    /// as empty.
    /// </summary>
    public override IProgramContent Command001(string value)
    {
        var command = StringTable.GetCachedString32() + value;
        return this.BuildCommand(command);
    }
    /// <summary>
    /// Argument-free slots pass a fixed cached string, so their command text never varies between
    /// calls.
    /// </summary>
    public override IProgramContent Command002()
    {
        return this.BuildCommand(StringTable.GetCachedString33());
    }
    public override IProgramContent Command004(string value)
    {
        return this.BuildCommand(StringTable.GetCachedString34());
    }
    public override IProgramContent Command005()
    {
        return this.BuildCommand(StringTable.GetCachedString35());
    }
    public override IProgramContent Command006(string value)
    {
        return this.BuildCommand(StringTable.GetCachedString36());
    }
    public override IProgramContent Command007(string value)
    {
        var command = StringTable.GetCachedString37() + value;
        return this.BuildCommand(command);
    }
    public override IProgramContent Command011()
    {
        return this.BuildCommand(StringTable.GetCachedString38());
    }
    /// <summary>
    /// Every slot that takes a value uses BuildCommand, while BuildDefaultCommand appears only in
    /// argument-free slots; the base decides what separates the two builders.
    /// </summary>
    public override IProgramContent Command012()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString39());
    }
    public override IProgramContent Command013()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString40());
    }
    public override IProgramContent Command014()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString41());
    }
    public override IProgramContent Command015()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString42());
    }
    public override IProgramContent Command019()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString43());
    }
    public override IProgramContent Command020()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString44());
    }
    /// <summary>
    /// Command024 and Command162 use the same prefix string, so equal values give equal command
    /// text from either slot.
    /// </summary>
    public override IProgramContent Command024(string value)
    {
        var command = StringTable.GetCachedString45() + value;
        return this.BuildCommand(command);
    }
    public override IProgramContent Command030(string value)
    {
        var command = StringTable.GetCachedString46() + value;
        return this.BuildCommand(command);
    }
    public override IProgramContent Command031()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString47());
    }
    public override IProgramContent Command032(string value)
    {
        return this.BuildCommand(StringTable.GetCachedString48());
    }
    public override IProgramContent Command033()
    {
        return this.BuildCommand(StringTable.GetCachedString49());
    }
    public override IProgramContent Command034(string value)
    {
        return this.BuildCommand(StringTable.GetCachedString50());
    }
    public override IProgramContent Command035(string value)
    {
        var command = StringTable.GetCachedString51() + value;
        return this.BuildCommand(command);
    }
    /// <summary>
    /// Overrides bind by signature, not by position, so the order here (Command037 before
    /// Command036) has no effect on which slot runs.
    /// </summary>
    public override IProgramContent Command037(string value)
    {
        var command = StringTable.GetCachedString52() + value;
        return this.BuildCommand(command);
    }
    public override IProgramContent Command036(string value)
    {
        var command = StringTable.GetCachedString53() + value;
        return this.BuildCommand(command);
    }
    public override IProgramContent Command039()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString54());
    }
    public override IProgramContent Command038()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString55());
    }
    /// <summary>
    /// Command051, Command044 and Command046 follow the same prefix-plus-value pattern, each with
    /// its own cached prefix.
    /// </summary>
    public override IProgramContent Command051(string value)
    {
        var command = StringTable.GetCachedString56() + value;
        return this.BuildCommand(command);
    }
    public override IProgramContent Command044(string value)
    {
        var command = StringTable.GetCachedString57() + value;
        return this.BuildCommand(command);
    }
    public override IProgramContent Command046(string value)
    {
        var command = StringTable.GetCachedString58() + value;
        return this.BuildCommand(command);
    }
    public override IProgramContent Command052()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString59());
    }
    public override IProgramContent Command063()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString60());
    }
    public override IProgramContent Command056()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString61());
    }
    /// <summary>
    /// Command236 is placed among lower numbers but behaves like the other argument-free
    /// BuildDefaultCommand slots.
    /// </summary>
    public override IProgramContent Command236()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString62());
    }
    public override IProgramContent Command067(string value)
    {
        var command = StringTable.GetCachedString63() + value;
        return this.BuildCommand(command);
    }
    public override IProgramContent Command066(string value)
    {
        var command = StringTable.GetCachedString64() + value;
        return this.BuildCommand(command);
    }
    public override IProgramContent Command065(string value)
    {
        var command = StringTable.GetCachedString65() + value;
        return this.BuildCommand(command);
    }
    public override IProgramContent Command064(string value)
    {
        var command = StringTable.GetCachedString66() + value;

        return this.BuildCommand(command);
    }
    public override IProgramContent Command087()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString67());
    }
    public override IProgramContent Command090()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString68());
    }
    public override IProgramContent Command081()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString69());
    }
    public override IProgramContent Command084()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString70());
    }
    /// <summary>
    /// No check is made on value here, so any length or characters pass into the command text
    /// unchanged.
    /// </summary>
    public override IProgramContent Command149(string value)
    {
        var command = StringTable.GetCachedString71() + value;
        return this.BuildCommand(command);
    }
    public override IProgramContent Command150(string value)
    {
        var command = StringTable.GetCachedString72() + value;
        return this.BuildCommand(command);
    }
    public override IProgramContent Command151()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString73());
    }
    public override IProgramContent Command152()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString74());
    }
    public override IProgramContent Command153()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString75());
    }
    public override IProgramContent Command154()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString76());
    }
    public override IProgramContent Command155()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString77());
    }
    public override IProgramContent Command156()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString78());
    }
    /// <summary>
    /// Command164 and Command165 take no value but are built with BuildCommand rather than
    /// BuildDefaultCommand.
    /// </summary>
    public override IProgramContent Command164()
    {
        return this.BuildCommand(StringTable.GetCachedString79());
    }
    public override IProgramContent Command165()
    {
        return this.BuildCommand(StringTable.GetCachedString80());
    }
    public override IProgramContent Command157(string value)
    {
        var command = StringTable.GetCachedString81() + value;
        return this.BuildCommand(command);
    }
    /// <summary>
    /// Shares its prefix with Command024, so the two slots differ only in which slot number calls
    /// them.
    /// </summary>
    public override IProgramContent Command162(string value)
    {
        var command = StringTable.GetCachedString45() + value;
        return this.BuildCommand(command);
    }
    public override IProgramContent Command177()
    {
        return this.BuildCommand(StringTable.GetCachedString82());
    }
    public override IProgramContent Command189()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString83());
    }
    public override IProgramContent Command190()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString84());
    }
    public override IProgramContent Command191()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString85());
    }
    public override IProgramContent Command193()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString86());
    }
    public override IProgramContent Command184()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString87());
    }
    public override IProgramContent Command209()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString88());
    }
    /// <summary>
    /// The value is appended straight after the prefix, as in the other parameterised slots.
    /// </summary>
    public override IProgramContent Command232(string value)
    {
        var command = StringTable.GetCachedString89() + value;
        return this.BuildCommand(command);
    }
    public override IProgramContent Command233()
    {
        return this.BuildCommand(StringTable.GetCachedString90());
    }
    public override IProgramContent Command234()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString91());
    }
    /// <summary>
    /// The last override in this set; any slot not overridden here uses the base implementation.
    /// </summary>
    public override IProgramContent Command235()
    {
        return this.BuildDefaultCommand(StringTable.GetCachedString92());
    }
}

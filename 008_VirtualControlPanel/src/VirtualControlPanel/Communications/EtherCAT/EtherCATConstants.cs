/*
 * Gives names to the numeric codes exchanged with the native EtherCAT library. DeviceInfoParam
 * values are passed as the parameter number in device queries, SlaveState holds state codes, and
 * MailBoxProto holds one bit per mailbox protocol.
 */
namespace VirtualControlPanel.Communications.EtherCAT
{
    public enum DeviceInfoParam
    {
        //从站名
        Name,
        //输出大小
        OutputSize,
        //输入大小
        InputSize,
        //状态
        State = 4,
        //延迟
        Delay,
        //配置地址
        Config_Address,
        
        //ManufacturerId
        ManufacturerId,
        //TypeId
        TypeId,
        //Rev
        Rev,
        //MailboxProtocol
        MailboxProtocol
    }
    /// <summary>
    /// Each ErrorActive code is its base state with the 0x10 Ack bit added, for example
    /// Init_ErrorActive 0x11 = Init 0x01 | 0x10.
    /// </summary>
    public enum SlaveState : ushort
    {
        Unknow = 0,
        Init = 0X01,
        PreOperational = 0X02,
        Boot = 0X03,
        SafeOperational = 0X04,
        Operational = 0X08,
        Ack = 0X10,
        Init_ErrorActive = 0X11,
        PreOperational_ErrorActive = 0X12,
        SafeOperational_ErrorActive = 0X14,
        Operational_ErrorActive = 0X18
    }

    public enum MailBoxProto : ushort
    {
        AoE = 0X01,
        EoE = 0X02,
        CoE = 0X04,
        FoE = 0X08,
        SoE = 0X10,
        VoE = 0X20
    }
}

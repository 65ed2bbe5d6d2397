/// <summary>
/// Where a red packet came from: a right answer, a floating packet, online time, a windfall or the
/// group chat. PopAnswerRightRedPacket sets its view by it.
/// </summary>
public enum ReadPacketType
{
    AnswerRightT,
    SusppendT,
    OnLineT,
    WindFallT,
    ChatT,
}

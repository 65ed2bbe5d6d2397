/// <summary>
/// One barrage entry: an avatar image address and the message text.
/// </summary>
public class CarouselMessageDto
{
    public string avatar;
    public string message;
}

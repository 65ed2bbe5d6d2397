/*
 * Response shape for the barrage request: status code, message and a list of messages.
 */
using System.Collections.Generic;

public class BarrageConfig
{
    public int code;
    public string msg;
    public List<CarouselMessageDto> data;
}

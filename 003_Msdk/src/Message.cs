/*
 * Plain data holders: a chat message with direction, time, text, fileId and fileSecond, and a
 * conversation holding a list of messages.
 */
using System.Collections.Generic;

public class Message
{
	public Message() {
		
	}
	public bool ToMe { get; set; }
	public long Time { get; set; }
	public string Content { get; set; }
	public string fileId { get; set; }
	public int fileSecond { get; set; }
}

public class Conversation
{
	public Conversation()
		{
	
		}
	public List<Message> Messages { get; set; }
}

/*
 * Keeps one static WebSocket connection and fans its events out to subscribed delegates for
 * connect, binary, text and error notifications. Connect closes any earlier socket, records
 * whether incoming messages are read as bytes or strings, and starts a coroutine that reports the
 * connect result. Poll or ProcessMessages must then be called repeatedly to drain received
 * messages to the binary or text handlers. Each send and poll first checks the socket's error
 * text; if it is set, the socket is closed, the field is cleared and the error handlers get the
 * message.
 */
using System;
using System.Collections;
using System.Threading;

public static class SocketMessenger
{
	public delegate void ConnectHandler(string message);

	public delegate void BinaryHandler(byte[] data);

	public delegate void TextHandler(string text);

	public delegate void ErrorHandler(string error);

	/// <summary>
	/// Multicast list called once per received message when binaryMode is true; null while nobody
	/// is subscribed.
	/// </summary>
	private static BinaryHandler binaryReceived;

	private static TextHandler textReceived;

	/// <summary>
	/// Receives the socket's error text after the socket has been closed and cleared by a send or
	/// poll.
	/// </summary>
	private static ErrorHandler errorOccurred;

	/// <summary>
	/// Null before Connect, after Close or Disconnect, and after any send or poll that found an
	/// error, so all entry points start with a null check.
	/// </summary>
	private static WebSocket socket;

	/// <summary>
	/// Set by Connect and read on every pass of the receive loop: true reads with Recv, false with
	/// RecvString.
	/// </summary>
	private static bool binaryMode;

	private static ConnectHandler connected = null;

	/// <summary>
	/// Lock-free add: combines the handler with the list last read and stores the result only if
	/// the field still holds that list; if another thread changed it, CompareExchange returns the
	/// newer value and the loop retries with it. Combine with a null list yields the handler alone,
	/// and adding the same handler twice makes it run twice.
	/// </summary>
	public static void AddConnectHandler(ConnectHandler handler)
	{
		ConnectHandler current = connected;
		ConnectHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange(ref connected, (ConnectHandler)Delegate.Combine(previous, handler), current);
		}
		while ((object)current != previous);
	}

	/// <summary>
	/// Same compare-and-swap add as AddConnectHandler, on the same field.
	/// </summary>
	public static void SubscribeConnect(ConnectHandler handler)
	{
		ConnectHandler current = connected;
		ConnectHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange(ref connected, (ConnectHandler)Delegate.Combine(previous, handler), current);
		}
		while ((object)current != previous);
	}

	/// <summary>
	/// Compare-and-swap removal; Delegate.Remove takes out the last matching entry and leaves the
	/// list unchanged if the handler is absent, so extra removes do nothing.
	/// </summary>
	public static void RemoveConnectHandler(ConnectHandler handler)
	{
		ConnectHandler current = connected;
		ConnectHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange(ref connected, (ConnectHandler)Delegate.Remove(previous, handler), current);
		}
		while ((object)current != previous);
	}

	/// <summary>
	/// Same removal as RemoveConnectHandler.
	/// </summary>
	public static void UnsubscribeConnect(ConnectHandler handler)
	{
		ConnectHandler current = connected;
		ConnectHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange(ref connected, (ConnectHandler)Delegate.Remove(previous, handler), current);
		}
		while ((object)current != previous);
	}

	/// <summary>
	/// Compare-and-swap add to the binary list, with the same retry rule as AddConnectHandler.
	/// </summary>
	public static void AddBinaryHandler(BinaryHandler handler)
	{
		BinaryHandler current = binaryReceived;
		BinaryHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange(ref binaryReceived, (BinaryHandler)Delegate.Combine(previous, handler), current);
		}
		while ((object)current != previous);
	}

	public static void SubscribeBinary(BinaryHandler handler)
	{
		BinaryHandler current = binaryReceived;
		BinaryHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange(ref binaryReceived, (BinaryHandler)Delegate.Combine(previous, handler), current);
		}
		while ((object)current != previous);
	}

	/// <summary>
	/// Compare-and-swap removal from the binary list; an absent handler leaves it unchanged.
	/// </summary>
	public static void RemoveBinaryHandler(BinaryHandler handler)
	{
		BinaryHandler current = binaryReceived;
		BinaryHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange(ref binaryReceived, (BinaryHandler)Delegate.Remove(previous, handler), current);
		}
		while ((object)current != previous);
	}

	public static void UnsubscribeBinary(BinaryHandler handler)
	{
		BinaryHandler current = binaryReceived;
		BinaryHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange(ref binaryReceived, (BinaryHandler)Delegate.Remove(previous, handler), current);
		}
		while ((object)current != previous);
	}

	/// <summary>
	/// Compare-and-swap add to the text list.
	/// </summary>
	public static void AddTextHandler(TextHandler handler)
	{
		TextHandler current = textReceived;
		TextHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange(ref textReceived, (TextHandler)Delegate.Combine(previous, handler), current);
		}
		while ((object)current != previous);
	}

	public static void SubscribeText(TextHandler handler)
	{
		TextHandler current = textReceived;
		TextHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange(ref textReceived, (TextHandler)Delegate.Combine(previous, handler), current);
		}
		while ((object)current != previous);
	}

	/// <summary>
	/// Compare-and-swap removal from the text list.
	/// </summary>
	public static void RemoveTextHandler(TextHandler handler)
	{
		TextHandler current = textReceived;
		TextHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange(ref textReceived, (TextHandler)Delegate.Remove(previous, handler), current);
		}
		while ((object)current != previous);
	}

	public static void UnsubscribeText(TextHandler handler)
	{
		TextHandler current = textReceived;
		TextHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange(ref textReceived, (TextHandler)Delegate.Remove(previous, handler), current);
		}
		while ((object)current != previous);
	}

	/// <summary>
	/// Compare-and-swap add to the error list.
	/// </summary>
	public static void AddErrorHandler(ErrorHandler handler)
	{
		ErrorHandler current = errorOccurred;
		ErrorHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange(ref errorOccurred, (ErrorHandler)Delegate.Combine(previous, handler), current);
		}
		while ((object)current != previous);
	}

	public static void SubscribeError(ErrorHandler handler)
	{
		ErrorHandler current = errorOccurred;
		ErrorHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange(ref errorOccurred, (ErrorHandler)Delegate.Combine(previous, handler), current);
		}
		while ((object)current != previous);
	}

	/// <summary>
	/// Compare-and-swap removal from the error list.
	/// </summary>
	public static void RemoveErrorHandler(ErrorHandler handler)
	{
		ErrorHandler current = errorOccurred;
		ErrorHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange(ref errorOccurred, (ErrorHandler)Delegate.Remove(previous, handler), current);
		}
		while ((object)current != previous);
	}

	public static void UnsubscribeError(ErrorHandler handler)
	{
		ErrorHandler current = errorOccurred;
		ErrorHandler previous;
		do
		{
			previous = current;
			current = Interlocked.CompareExchange(ref errorOccurred, (ErrorHandler)Delegate.Remove(previous, handler), current);
		}
		while ((object)current != previous);
	}

	/// <summary>
	/// Without a socket the data is dropped with no notice. If the socket holds error text, nothing
	/// is sent: the socket is closed and cleared first, then handlers are told, so a handler that
	/// calls Connect gets a fresh socket.
	/// </summary>
	public static void SendBinary(byte[] data)
	{
		if (socket == null)
		{
			return;
		}
		if (socket.error != null && socket.error.Length > 0)
		{
			string arg = socket.error;
			socket.Close();
			socket = null;
			if (errorOccurred != null)
			{
				errorOccurred(arg);
			}
		}
		else
		{
			socket.Send(data);
		}
	}

	/// <summary>
	/// Same steps as SendBinary.
	/// </summary>
	public static void SendData(byte[] data)
	{
		if (socket == null)
		{
			return;
		}
		if (socket.error != null && socket.error.Length > 0)
		{
			string arg = socket.error;
			socket.Close();
			socket = null;
			if (errorOccurred != null)
			{
				errorOccurred(arg);
			}
		}
		else
		{
			socket.Send(data);
		}
	}

	/// <summary>
	/// Sends as a string frame through the socket's SendString; same error handling as SendBinary.
	/// </summary>
	public static void SendText(string text)
	{
		if (socket == null)
		{
			return;
		}
		if (socket.error != null && socket.error.Length > 0)
		{
			string arg = socket.error;
			socket.Close();
			socket = null;
			if (errorOccurred != null)
			{
				errorOccurred(arg);
			}
		}
		else
		{
			socket.SendString(text);
		}
	}

	/// <summary>
	/// Same steps as SendText.
	/// </summary>
	public static void SendString(string text)
	{
		if (socket == null)
		{
			return;
		}
		if (socket.error != null && socket.error.Length > 0)
		{
			string arg = socket.error;
			socket.Close();
			socket = null;
			if (errorOccurred != null)
			{
				errorOccurred(arg);
			}
		}
		else
		{
			socket.SendString(text);
		}
	}

	/// <summary>
	/// Drains every message queued on the socket, dispatching each to the handlers chosen by
	/// binaryMode; a null from Recv or RecvString ends the pass until the next call.
	/// </summary>
	public static void Poll()
	{
		if (socket == null)
		{
			return;
		}
		if (socket.error != null && socket.error.Length > 0)
		{
			string arg = socket.error;
			socket.Close();
			socket = null;
			if (errorOccurred != null)
			{
				errorOccurred(arg);
			}
		}
		else
		{
			// The field is read again on each pass, so a handler that calls Close ends the loop,
			// and one that calls Connect makes later reads come from the new socket.
			while (socket != null)
			{
				if (binaryMode)
				{
					byte[] array = socket.Recv();
					if (array == null)
					{
						break;
					}
					if (binaryReceived != null)
					{
						binaryReceived(array);
					}
				}
				else
				{
					string text = socket.RecvString();
					if (text == null)
					{
						break;
					}
					if (textReceived != null)
					{
						textReceived(text);
					}
				}
			}
		}
	}

	/// <summary>
	/// Same steps as Poll.
	/// </summary>
	public static void ProcessMessages()
	{
		if (socket == null)
		{
			return;
		}
		if (socket.error != null && socket.error.Length > 0)
		{
			string arg = socket.error;
			socket.Close();
			socket = null;
			if (errorOccurred != null)
			{
				errorOccurred(arg);
			}
		}
		else
		{
			while (socket != null)
			{
				if (binaryMode)
				{
					byte[] array = socket.Recv();
					if (array == null)
					{
						break;
					}
					if (binaryReceived != null)
					{
						binaryReceived(array);
					}
				}
				else
				{
					string text = socket.RecvString();
					if (text == null)
					{
						break;
					}
					if (textReceived != null)
					{
						textReceived(text);
					}
				}
			}
		}
	}

	/// <summary>
	/// Closes any current socket before creating the new one. new Uri throws on a null or malformed
	/// url, which leaves no socket open.
	/// </summary>
	public static void Connect(string url, bool binary)
	{
		Close();
		binaryMode = binary;
		socket = new WebSocket(new Uri(url));
		URUtil.Coroutiner.StartCor(ConnectRoutine(socket));
	}

	/// <summary>
	/// Runs as a coroutine; yields until the socket's Connect step finishes.
	/// </summary>
	private static IEnumerator ConnectRoutine(WebSocket connecting)
	{
		yield return connecting.Connect();
		// Reports only if this socket is still current, so a result from a socket replaced by a
		// later Connect or cleared by Close is dropped. Handlers get the socket's error value and
		// must read it to tell success from failure.
		if (connecting == socket && connected != null)
		{
			connected(connecting.error);
		}
	}

	/// <summary>
	/// Can be called with no socket; it then only clears the field.
	/// </summary>
	public static void Close()
	{
		if (socket != null)
		{
			socket.Close();
		}
		socket = null;
	}

	/// <summary>
	/// Same steps as Close.
	/// </summary>
	public static void Disconnect()
	{
		if (socket != null)
		{
			socket.Close();
		}
		socket = null;
	}
}

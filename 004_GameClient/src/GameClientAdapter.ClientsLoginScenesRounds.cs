/*
 * Keeps a static registry of GameClient objects and routes native callbacks and outgoing messages
 * to the right one. Clients are tracked by a local id handed out by regGameClient and, after
 * connecting, also by a network id. Most handlers look the client up with getGameClient and ignore
 * unknown ids. They update shared state on the client (scene, field, units, round list, delay
 * counters), then forward to the client's method of the same name, and log any exception through
 * outputLog instead of rethrowing. Field setup and teardown are sequenced through
 * delay_unit_state_ and delay_close_field_, which the create, OK, close-begin and leave handlers
 * advance in turn.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using UnityEngine;

internal partial class GameClientAdapter
{
	/// <summary>
	/// Resets the counter so the next regGameClient call hands out id 1. game_clients_ is not
	/// cleared, so calling this while clients are still registered makes the next registration
	/// whose id is already taken throw.
	/// </summary>
	public static void resetClientIDGen()
	{
		GameClientAdapter.local_client_id_gen_ = 0;
	}

	/// <summary>
	/// A client that already has a nonzero local_client_id_ gets that id back unchanged, so
	/// registering twice adds nothing. Otherwise it gets the next counter value and is stored in
	/// game_clients_. The first client registered while no client is current becomes the current
	/// one. Example: after a reset, the first call returns 1 and sets cur_local_client_id_ to 1; a
	/// second call returns 2 and the current client stays 1.
	/// </summary>
	public static int regGameClient(GameClient game_client)
	{
		if (game_client.local_client_id_ != 0)
		{
			return game_client.local_client_id_;
		}
		// The counter is incremented before use, so ids start at 1. That keeps 0 free to mean both
		// "not registered" on the client and "no current client" in cur_local_client_id_.
		GameClientAdapter.local_client_id_gen_++;
		bool id_taken = GameClientAdapter.game_clients_.ContainsKey(GameClientAdapter.local_client_id_gen_);
		// A taken id can only happen after resetClientIDGen while old entries remain. The counter
		// has already advanced when this throws, and the client is left without an id.
		if (id_taken)
		{
			throw new Exception("Repeat Local Client ID!!!!!");
		}
		game_client.local_client_id_ = GameClientAdapter.local_client_id_gen_;
		GameClientAdapter.game_clients_[game_client.local_client_id_] = game_client;
		bool no_current = GameClientAdapter.cur_local_client_id_ == 0;
		if (no_current)
		{
			GameClientAdapter.cur_local_client_id_ = GameClientAdapter.local_client_id_gen_;
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, "Current Client is " + GameClientAdapter.cur_local_client_id_);
		}
		return GameClientAdapter.local_client_id_gen_;
	}

	/// <summary>
	/// Removes the client from game_clients_ and clears the current id if it pointed here.
	/// net_clients_ is left alone; closeNetClient handles that side. The client keeps its
	/// local_client_id_, so a later regGameClient call returns that id early without putting the
	/// client back in the dictionary.
	/// </summary>
	public static void unregGameClient(int local_client_id)
	{
		bool is_current = GameClientAdapter.cur_local_client_id_ == local_client_id;
		if (is_current)
		{
			GameClientAdapter.cur_local_client_id_ = 0;
		}
		GameClientAdapter.game_clients_.Remove(local_client_id);
	}

	/// <summary>
	/// Returns null for an unknown id instead of throwing. Every handler below relies on this null
	/// to drop callbacks for clients that are no longer registered.
	/// </summary>
	public static GameClient getGameClient(int local_client_id)
	{
		bool not_found = !GameClientAdapter.game_clients_.ContainsKey(local_client_id);
		GameClient result;
		if (not_found)
		{
			result = null;
		}
		else
		{
			result = GameClientAdapter.game_clients_[local_client_id];
		}
		return result;
	}

	/// <summary>
	/// Looks up by the network id that HandleConnectOKCmd stores, with the same null result for ids
	/// that are not mapped.
	/// </summary>
	public static GameClient getNetClient(int client_net_id)
	{
		bool not_found = !GameClientAdapter.net_clients_.ContainsKey(client_net_id);
		GameClient result;
		if (not_found)
		{
			result = null;
		}
		else
		{
			result = GameClientAdapter.net_clients_[client_net_id];
		}
		return result;
	}

	/// <summary>
	/// Tears down the network side of a client; a null client is a no-op. Only positive network ids
	/// are removed from net_clients_. The entry in game_clients_ stays, so unregGameClient has to
	/// be called separately.
	/// </summary>
	public static void closeNetClient(GameClient game_client)
	{
		bool client_missing = game_client == null;
		if (!client_missing)
		{
			bool has_net_id = game_client.client_net_id_ > 0;
			if (has_net_id)
			{
				GameClientAdapter.net_clients_.Remove(game_client.client_net_id_);
			}
			bool has_connect = game_client.client_connect_ != null;
			if (has_connect)
			{
				game_client.client_connect_.Close();
			}
			// Net.release runs whether or not a client_connect_ object existed.
			game_client.Net.release();
		}
	}

	/// <summary>
	/// Sends a message that is already framed: data must begin with a 4-byte length equal to
	/// data_len minus 4. Example: a 10-byte body arrives as data_len 14 with prefix 10, and 10 + 4
	/// == 14 passes. Unknown network ids are ignored. Any failure, including a length mismatch, is
	/// only logged, so the caller gets no signal.
	/// </summary>
	public static void SendGameMessageCmd(int client_net_id, IntPtr data, int data_len)
	{
		GameClient netClient = GameClientAdapter.getNetClient(client_net_id);
		bool client_missing = netClient == null;
		if (!client_missing)
		{
			bool use_NETSESSION = GameClient.USE_NETSESSION;
			if (use_NETSESSION)
			{
				// In session mode the raw buffer goes to Net.Write as-is, without the length check
				// or encoding used on the direct-socket path.
				netClient.Net.Write(data, data_len);
			}
			else
			{
				bool no_connect = netClient.client_connect_ == null;
				if (!no_connect)
				{
					try
					{
						// The unmanaged data is copied into a managed array because encode and
						// Stream.Write take byte[]. Encoding in place therefore changes the copy,
						// not the caller's memory.
						byte[] buffer = new byte[data_len];
						Marshal.Copy(data, buffer, 0, data_len);
						// BitConverter reads the prefix in the machine's byte order.
						int body_len = BitConverter.ToInt32(buffer, 0);
						bool length_mismatch = body_len + 4 != data_len;
						if (length_mismatch)
						{
							throw new Exception("Send Message Error!!!");
						}
						// The 4-byte header and the body are encoded as two separate ranges of the
						// same buffer, header first, before the whole buffer is written in one
						// call.
						ClientImport.encode(buffer, 0, 4);
						ClientImport.encode(buffer, 4, body_len);
						NetworkStream stream = netClient.client_connect_.GetStream();
						bool canWrite = stream.CanWrite;
						// When the stream cannot be written, the message is dropped with no log
						// entry.
						if (canWrite)
						{
							stream.Write(buffer, 0, data_len);
						}
					}
					catch (Exception e)
					{
						GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
					}
				}
			}
		}
	}

	/// <summary>
	/// Sends through the client's Net session using the local id rather than the network id.
	/// Outside session mode nothing is sent and only a log line records it. An unknown id is
	/// ignored.
	/// </summary>
	public static void SendGameMessageByLocalClientIDCmd(int local_client_id, IntPtr data, int data_len)
	{
		GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
		bool client_missing = gameClient == null;
		if (!client_missing)
		{
			bool use_NETSESSION = GameClient.USE_NETSESSION;
			if (use_NETSESSION)
			{
				gameClient.Net.Write(data, data_len);
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, string.Format("-+-+-+-+-+-+SendGameMessageByLocalClientIDCmd", new object[0]));
			}
			else
			{
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, string.Format("SendGameMessageByLocalClientIDCmd only USE_NETSESSION", new object[0]));
			}
		}
	}

	/// <summary>
	/// Polls every registered client that has a connection and is not in the Close state. While
	/// that client's recvMessage runs, context_client_ points at it, so code reached from inside
	/// the receive can find the active client. A false return closes that client. The context is
	/// reset to null after each client.
	/// </summary>
	private static void recvMessages()
	{
		foreach (KeyValuePair<int, GameClient> keyValuePair in GameClientAdapter.game_clients_)
		{
			bool skip = keyValuePair.Value.client_connect_ == null || keyValuePair.Value.client_work_state_ == GameClient.EWorkState.EWorkState_Close;
			if (!skip)
			{
				GameClientAdapter.context_client_ = keyValuePair.Value;
				bool recv_failed = !keyValuePair.Value.recvMessage();
				if (recv_failed)
				{
					GameClientAdapter.context_client_.closeGameClient();
				}
				GameClientAdapter.context_client_ = null;
			}
		}
	}

	/// <summary>
	/// Advances the Net session of every registered client, whatever its connection or work state.
	/// </summary>
	private static void Net_Update()
	{
		foreach (KeyValuePair<int, GameClient> keyValuePair in GameClientAdapter.game_clients_)
		{
			keyValuePair.Value.Net.update();
		}
	}

	/// <summary>
	/// Nothing is written until a sink is installed in outputlog_. Levels are compared by numeric
	/// enum value, so a message passes only if its value is not above log_level_. The sink always
	/// receives -1 as its second argument.
	/// </summary>
	public static void outputLog(GameClient.EGameLogLevel log_level, string str)
	{
		bool no_output = GameClientAdapter.outputlog_ == null;
		if (!no_output)
		{
			bool filtered = log_level > GameClientAdapter.log_level_;
			if (!filtered)
			{
				GameClientAdapter.outputlog_(str, -1);
			}
		}
	}

	public static void outputLog(GameClient.EGameLogLevel log_level, params object[] parameters)
	{
	}

	/// <summary>
	/// Returns the client's server_time as seconds since base_date_, as a double.
	/// </summary>
	private static double GetTimeAgentCmd()
	{
		TimeSpan timeSpan = GameClient.server_time - GameClient.base_date_;
		return timeSpan.TotalSeconds;
	}

	/// <summary>
	/// Loads the whole file into data and returns its length. It returns -1 when the loader gives
	/// null, the file is over 5 MiB (5242880 bytes), or loading throws. When the file is too large,
	/// data still holds the loaded bytes. When loading throws, data keeps whatever it held before
	/// the call.
	/// </summary>
	private static int LoadFileAgentCmd(string file_name, ref byte[] data)
	{
        int result;
        try
        {
            data = ServerConfigLoader.LoadBytesFile(file_name);
            if (data == null || data.Length > 5242880)
            {
                result = -1;
            }
            else
            {
                result = data.Length;
            }
        }
        catch (Exception e)
        {
            GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
            result = -1;
        }
        return result;
	}

	/// <summary>
	/// Copies the file into caller-owned memory of data_size bytes and returns the bytes written,
	/// or -1. Example: with data_size 4096, a 5000-byte file gives -1 and nothing is copied. A
	/// 3000-byte file copies 3000 bytes, returns 3000, and leaves the last 1096 bytes of the buffer
	/// untouched.
	/// </summary>
	private static int LoadFileAgentCmd(string file_name, IntPtr pdata, int data_size)
	{
		// data_size is checked against the 5 MiB cap and against the file length. The copy
		// writes bytes.Length bytes into pdata, so a file longer than data_size returns -1.
		bool too_large = data_size > 5242880;
		int result;
		if (too_large)
		{
			result = -1;
		}
		else
		{
			try
			{
				byte[] bytes = ServerConfigLoader.LoadBytesFile(file_name);
				bool missing = bytes == null;
				if (missing)
				{
					// The early returns inside the try give the same -1 as the other failure
					// paths.
					return -1;
				}
				bool oversized = bytes.Length > 5242880 || bytes.Length > data_size;
				if (oversized)
				{
					return -1;
				}
				Marshal.Copy(bytes, 0, pdata, bytes.Length);
				result = bytes.Length;
			}
			catch (Exception e)
			{
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
				result = -1;
			}
		}
		return result;
	}

	/// <summary>
	/// The network id is stored on the client and mapped in net_clients_ before the client's own
	/// handler runs. That way getNetClient and SendGameMessageCmd can already find the client from
	/// inside that handler. Exceptions are logged.
	/// </summary>
	private static void HandleConnectOKCmd(int local_client_id, int client_net_id)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				gameClient.client_net_id_ = client_net_id;
				GameClientAdapter.net_clients_[client_net_id] = gameClient;
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, string.Format("HandleConnectOKCmd client_id={0}", local_client_id));
				gameClient.HandleConnectOKCmd(local_client_id);
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Only logs and forwards. The network mapping set up at connect time is left as it was.
	/// </summary>
	private static void HandleReconnectOKCmd(int local_client_id)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, string.Format("HandleReconnectOKCmd client_id={0}", local_client_id));
				gameClient.HandleReconnectOKCmd(local_client_id);
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// In session mode the close goes to Net.CloseNetwork with the error code, and the client's
	/// HandleClientCloseCmd is not called from here. Outside session mode the close is logged and
	/// forwarded.
	/// </summary>
	private static void HandleClientCloseCmd(int local_client_id, byte disconn_error)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				bool use_NETSESSION = GameClient.USE_NETSESSION;
				if (use_NETSESSION)
				{
					gameClient.Net.CloseNetwork(disconn_error);
				}
				else
				{
					GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, string.Format("HandleClientCloseCmd client_id={0} disconn_error={1}", local_client_id, disconn_error));
					gameClient.HandleClientCloseCmd(local_client_id, disconn_error);
				}
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Replaces the client's local save entries with count name/value pairs. It clears them first,
	/// so count 0 leaves the save empty. A repeated name keeps the later value. The arrays are
	/// marshalled at a fixed 100 entries, so count must not exceed 100. This handler has no
	/// try/catch, so an exception here reaches the caller.
	/// </summary>
	private static void handleNativeSavesCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] string[] names, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] string[] values)
	{
		GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
		bool client_missing = gameClient == null;
		if (!client_missing)
		{
			gameClient.local_save_.nodes_.Clear();
			for (int i = 0; i < count; i++)
			{
				gameClient.local_save_.nodes_[names[i]] = values[i];
			}
		}
	}

	/// <summary>
	/// Forwards the response text and result code to the client; exceptions are logged.
	/// </summary>
	private static void handleProtocolResponseCmd(int local_client_id, string context_str, int result)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				gameClient.handleProtocolResponseCmd(context_str, result);
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// The int is cast to EHintType without a range check, and the text goes through transToUTF8
	/// before the client shows it.
	/// </summary>
	private static void handleHintMessageCmd(int local_client_id, int hint_type, [MarshalAs(UnmanagedType.LPWStr)] string hint_str)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				GameClient.EHintType type = (GameClient.EHintType)hint_type;
				string content = gameClient.transToUTF8(hint_str);
				gameClient.ShowClientHint(type, content);
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Computes the offset as the server time minus seconds since base_date_ on the local clock.
	/// Example: s_time 1000.5 against a local 998.0 gives an offset of 2.5. The offset is static on
	/// GameClient, so it is shared by every client; the local id only decides whether the update
	/// happens. The log line reads server_time before the offset changes, so c-s shows the drift
	/// being corrected.
	/// </summary>
	private static void adjustTimeCmd(int local_client_id, double s_time)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				TimeSpan client_span = GameClient.server_time - GameClient.base_date_;
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, string.Format("AdjustTime c={0} s={1} c-s={2}", new object[]
				{
					client_span.TotalSeconds,
					s_time,
					client_span.TotalSeconds - s_time
				}));
				TimeSpan now_span = DateTime.Now - GameClient.base_date_;
				GameClient.server_time_offset_ = s_time - now_span.TotalSeconds;
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// The native pointer is kept because refreshUserPlayer re-reads the player from it later. The
	/// memory it points to must therefore stay valid while refreshes can happen. player_ gets a
	/// copy of the structure as it is right now.
	/// </summary>
	private static void HandlePlayerInitCmd(int local_client_id, IntPtr player_ptr, [MarshalAs(UnmanagedType.LPWStr)] string player_name)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				gameClient.player_ptr_ = player_ptr;
				GameClient.SUserPlayer player = (GameClient.SUserPlayer)Marshal.PtrToStructure(player_ptr, typeof(GameClient.SUserPlayer));
				gameClient.player_ = player;
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, string.Format("HandlePlayerInit [{0},{1}]", player.playerID_, player.playerName_));
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// The local save is set up for the account before the client's login handler runs. In any mode
	/// other than online, readSave is also called first, so the handler sees the loaded entries.
	/// </summary>
	private static void HandlePlayerLoginCmd(int local_client_id, int result)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				gameClient.local_save_.initLocalSave(gameClient.account_name_);
				bool offline = gameClient.client_mode_ != GameClient.EClientMode.EClientMode_Online;
				if (offline)
				{
					gameClient.local_save_.readSave();
				}
				gameClient.HandlePlayerLoginCmd(result);
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Marks the client Running and, in session mode, also moves the session to Running when a
	/// channel exists. The log reads player_, which HandlePlayerInitCmd fills. The state changes
	/// are made before the client's handler is called.
	/// </summary>
	private static void handleUserDataCmd(int local_client_id, IntPtr player_ptr, [MarshalAs(UnmanagedType.LPWStr)] string player_name)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				gameClient.client_work_state_ = GameClient.EWorkState.EWorkState_Running;
				bool use_NETSESSION = GameClient.USE_NETSESSION;
				if (use_NETSESSION)
				{
					bool has_channel = gameClient.Net != null && gameClient.Net.Channel != null;
					if (has_channel)
					{
						gameClient.Net.changeStatus(NetSessionStatusType.NetSessionStatusType_Running);
					}
				}
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, string.Format("HandleUserData [{0},{1}]", gameClient.player_.playerID_, gameClient.player_.playerName_));
				gameClient.handleUserDataCmd();
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Re-reads the player structure from the pointer saved by HandlePlayerInitCmd and replaces
	/// player_. An unknown id does nothing, and exceptions are logged.
	/// </summary>
	private static void refreshUserPlayer(int local_client_id)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				GameClient.SUserPlayer player = (GameClient.SUserPlayer)Marshal.PtrToStructure(gameClient.player_ptr_, typeof(GameClient.SUserPlayer));
				gameClient.player_ = player;
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// A result of 0 means success: player_ is refreshed from native memory before the client
	/// handler runs, so it sees the new player. Any other result skips the refresh. In both cases
	/// the name is converted with transToUTF8 before logging and forwarding.
	/// </summary>
	private static void HandleCreatePlayerCmd(int local_client_id, [MarshalAs(UnmanagedType.LPWStr)] string player_name, byte result)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				string utf8_name = gameClient.transToUTF8(player_name);
				bool created = result == 0;
				if (created)
				{
					GameClientAdapter.refreshUserPlayer(local_client_id);
				}
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, string.Format("HandleCreatePlayer [{0},{1}]!", utf8_name, (result != 0) ? "Create Failed" : " Create OK"));
				gameClient.HandleCreatePlayerCmd(utf8_name, result);
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Public entry that only triggers refreshUserPlayer. The lookup here repeats the one inside
	/// that method.
	/// </summary>
	public static void HandleRefreshPlayerCmd(int local_client_id)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				GameClientAdapter.refreshUserPlayer(local_client_id);
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// When the new scene has the same scene_data_id_ as the current one, the existing GameScene
	/// and its players_ are kept. Otherwise a new, empty scene replaces it. Example: recreating
	/// scene data 5 while in 5 keeps the player list; switching to 6 starts empty.
	/// </summary>
	private static void HandleCreateSceneCmd(int local_client_id, int scene_id, GameClient.SSceneData scene_data)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("CreateScene [{0},{1},{2}]", scene_id, scene_data.scene_data_id_, scene_data.sceneName_));
				bool same_scene = gameClient.game_scene_ != null && gameClient.game_scene_.scene_data_ != null && gameClient.game_scene_.scene_data_.scene_data_id_ == scene_data.scene_data_id_;
				if (!same_scene)
				{
					gameClient.game_scene_ = new GameScene();
					gameClient.game_scene_.scene_data_ = scene_data;
				}
				gameClient.HandleCreateSceneCmd(scene_id, scene_data);
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Uses the scene created by HandleCreateSceneCmd. A player id already present keeps its
	/// earlier entry, so repeated enters do not overwrite it.
	/// </summary>
	private static void HandleEnterSceneCmd(int local_client_id, GameClient.SGamePlayer player, string scene_name)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("EnterScene [{0},{1}]", player.player_id_, player.playerName_));
				bool not_in_scene = !gameClient.game_scene_.players_.ContainsKey(player.player_id_);
				if (not_in_scene)
				{
					gameClient.game_scene_.players_[player.player_id_] = player;
				}
				gameClient.HandleEnterSceneCmd(player);
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Removes the player from the scene, then forwards, so the handler no longer finds that player
	/// in the list. The scene itself is dropped only after the handler returns, and only when the
	/// one leaving is the local player or player_ is unset.
	/// </summary>
	private static void HandleLeaveSceneCmd(int local_client_id, GameClient.SGamePlayer player)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("LeaveScene [{0},{1}]", player.player_id_, player.playerName_));
				bool has_scene = gameClient.game_scene_ != null;
				if (has_scene)
				{
					gameClient.game_scene_.players_.Remove(player.player_id_);
				}
				gameClient.HandleLeaveSceneCmd(player);
				bool left_self = gameClient.player_ == null || player.player_id_ == gameClient.player_.playerID_;
				if (left_self)
				{
					gameClient.game_scene_ = null;
				}
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// The attack recorder and round count are reset outside the try, so they are cleared even if a
	/// later step throws. The native field-info query is used here only for the log line.
	/// </summary>
	private static void HandleCreateFieldCmd(int local_client_id, GameClient.SFightFieldData field_data, int corp_id, int player_id_0, int player_id_1)
	{
		GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
		bool client_missing = gameClient == null;
		if (!client_missing)
		{
			gameClient.attack_recorder_ = null;
			gameClient.round_count_ = 0;
			try
			{
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("CreateField [{0},{1}]", field_data.field_id_, corp_id));
				byte field_info_0 = 0;
				byte field_info_1 = 0;
				ClientImport.getUserFieldInfo(local_client_id, field_data.field_id_, ref field_info_0, ref field_info_1);
				int add_times_max = 0;
				bool has_field_data = field_data != null;
				if (has_field_data)
				{
					gameClient.field_data_ = field_data;
					add_times_max = gameClient.GetAddTimesDailyMax(field_data);
				}
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("getUserFieldInfo [{0},{1}/{2}]", field_info_0, field_info_1, add_times_max));
				gameClient.local_corp_id_ = corp_id;
				// local_corp_id_ starts as corp_id. It flips only when the local player is
				// player_id_1 and not player_id_0. Example: corp 0 becomes 1 and corp 1 becomes 0,
				// while any other corp value also becomes 0.
				bool is_second_player = gameClient.player_.playerID_ != player_id_0 && gameClient.player_.playerID_ == player_id_1;
				if (is_second_player)
				{
					gameClient.local_corp_id_ = ((corp_id == 0) ? 1 : 0);
				}
				// Field types at or above 107 reset the damage table here. HandleEnterFieldCmd
				// resets it for types below 107, so the two handlers split the reset on the same
				// threshold.
				bool reset_damages = field_data.field_type_ >= 107;
				if (reset_damages)
				{
					gameClient.damage_show_infos_.client_units_damages_ = new Dictionary<int, GameClientDamageInfo>();
				}
				// State 1 means the field has been created, which HandleFieldOKCmd checks before
				// advancing.
				gameClient.delay_unit_state_ = 1;
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleCreateFieldCmd set delay_unit_state_ {0}", gameClient.delay_unit_state_));
				gameClient.HandleCreateFieldCmd(field_data, gameClient.local_corp_id_, player_id_0, player_id_1);
			}
			catch (Exception e)
			{
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
			}
		}
	}

	/// <summary>
	/// Clears the current round unit and the attack recorder for the new entrant, and converts the
	/// name with transToUTF8 before logging and forwarding.
	/// </summary>
	private static void HandleEnterFieldCmd(int local_client_id, int player_id, byte field_type, [MarshalAs(UnmanagedType.LPWStr)] string player_name)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				gameClient.round_unit_id_ = 0;
				gameClient.attack_recorder_ = null;
				player_name = gameClient.transToUTF8(player_name);
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, string.Format("EnterField [{0},{1}]", player_id, player_name));
				bool reset_damages = field_type < 107;
				if (reset_damages)
				{
					gameClient.damage_show_infos_.client_units_damages_ = new Dictionary<int, GameClientDamageInfo>();
				}
				gameClient.HandleEnterFieldCmd(player_id, player_name);
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Logs the camera id and forwards it.
	/// </summary>
	private static void HandleCameraCmd(int local_client_id, byte camera_id)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleCamera {0}.....", camera_id));
				gameClient.HandleCameraCmd(camera_id);
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Always sets delay_close_field_ to 1. With delay_unit_state_ at 1 (field just created) it
	/// only advances the state to 2. Once the state has reached 3 or more, it resets to 0, replays
	/// AddClientUnitCmd for every unit whose parent_unit_id_ is 0, and only then calls the client's
	/// HandleFieldOKCmd. At state 0 or 2 nothing else happens.
	/// </summary>
	private static void HandleFieldOKCmd(int local_client_id)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("Enter HandleFieldOkCmd delay_unit_state_ {0}", gameClient.delay_unit_state_));
				gameClient.delay_close_field_ = 1;
				bool units_ready = gameClient.delay_unit_state_ >= 3;
				if (units_ready)
				{
					gameClient.delay_unit_state_ = 0;
					foreach (KeyValuePair<int, GameClientUnit> keyValuePair in gameClient.client_units_)
					{
						bool is_root_unit = keyValuePair.Value.parent_unit_id_ == 0;
						if (is_root_unit)
						{
							gameClient.AddClientUnitCmd(keyValuePair.Value.unit_id_, keyValuePair.Value.card_data_, keyValuePair.Value.corps_id_, keyValuePair.Value.slot_id_, keyValuePair.Value.force_, keyValuePair.Value.attribute_, 0);
						}
					}
					GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleFieldOK.....", new object[0]));
					gameClient.HandleFieldOKCmd();
				}
				else
				{
					bool field_created = gameClient.delay_unit_state_ == 1;
					if (field_created)
					{
						GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleFieldOkCmd set delay_unit_state_ {0}", gameClient.delay_unit_state_));
						gameClient.delay_unit_state_ = 2;
					}
				}
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Records the fight time and moves delay_close_field_ to 2. HandleLeaveFieldCmd reads that
	/// value to decide whether to close at once.
	/// </summary>
	private static void handleCloseFieldBeginCmd(int local_client_id)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				gameClient.last_fight_time_ = DateTime.Now;
				gameClient.delay_close_field_ = 2;
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Every leave updates last_fight_time_ and logs. Other players' leaves change nothing else.
	/// </summary>
	private static void HandleLeaveFieldCmd(int local_client_id, int player_id, [MarshalAs(UnmanagedType.LPWStr)] string player_name, int close_flag)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				gameClient.last_fight_time_ = DateTime.Now;
				player_name = gameClient.transToUTF8(player_name);
				bool is_self = player_id == gameClient.player_.playerID_;
				if (is_self)
				{
					gameClient.delay_unit_state_ = 0;
					gameClient.client_units_.Clear();
				}
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("LeaveField [{0},{1}]", player_id, player_name));
				bool self_left = player_id == gameClient.player_.playerID_;
				// For the local player, the delayed state, death, revive and property handler
				// queues are emptied, and the units and unit state are cleared.
				if (self_left)
				{
					gameClient.delay_statehandlers_.Clear();
					gameClient.delay_deadhandlers_.Clear();
					gameClient.delay_revivehandlers_.Clear();
					gameClient.delay_prophandlers_.Clear();
					gameClient.delay_unit_state_ = 0;
					gameClient.client_units_.Clear();
					// The field closes immediately if no close was ever signalled
					// (delay_close_field_ 0) or the caller forces it with a nonzero close_flag.
					// Otherwise delay_close_field_ becomes 3 to mark a deferred close. field_data_
					// is cleared in both cases.
					bool close_now = gameClient.delay_close_field_ == 0 || close_flag != 0;
					if (close_now)
					{
						GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleFieldClose.....", new object[0]));
						gameClient.HandleFieldCloseCmd();
					}
					else
					{
						gameClient.delay_close_field_ = 3;
					}
					gameClient.field_data_ = null;
				}
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// The background id is stored as the state variable "FieldBackGround" before the client
	/// handler runs, so the handler can read it.
	/// </summary>
	private static void HandleBackgroundCmd(int local_client_id, int background_id)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				gameClient.setStateVariable("FieldBackGround", background_id);
				gameClient.HandleBackgroundCmd(background_id);
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Rebuilds the round order from up to 16 native unit pointers; a count above 16 throws and is
	/// only logged. Units the client does not know yet get a new GameClientUnit holding just the id
	/// and card data. These new objects go only into round_units_ here.
	/// </summary>
	private static void HandleRoundBeginCmd(int local_client_id, int round_count, int wait_sec, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 16)] IntPtr[] pUnit)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				// Both the current and next round lists are cleared so no unit from the previous
				// round carries over.
				gameClient.round_units_.Clear();
				gameClient.next_round_units_.Clear();
				gameClient.round_count_ = round_count;
				gameClient.attack_recorder_ = null;
				GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("======================================{0}======================================", round_count));
				for (int i = 0; i < count; i++)
				{
					GameClient.SGameUnit unitData = (GameClient.SGameUnit)Marshal.PtrToStructure(pUnit[i], typeof(GameClient.SGameUnit));
					bool unit_data_missing = unitData == null;
					if (!unit_data_missing)
					{
						GameClientUnit gameClientUnit = gameClient.getGameUnit(unitData.unit_id_);
						bool unit_unknown = gameClientUnit == null;
						if (unit_unknown)
						{
							gameClientUnit = new GameClientUnit();
							gameClientUnit.unit_id_ = unitData.unit_id_;
							gameClientUnit.card_data_ = gameClient.getCardData(unitData.card_sid_);
						}
						gameClient.round_units_.Add(gameClientUnit);
					}
				}
				gameClient.HandleRoundBeginCmd(round_count, wait_sec, gameClient.round_units_);
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Inserts the unit in front of back_unit_id in the round order. If that id is missing, the
	/// loop runs to the end and the unit is appended. Example: [A,B,C] with back unit B gives index
	/// 1 and [A,new,B,C]; an unknown back id gives [A,B,C,new].
	/// </summary>
	private static void handleAddRoundUnitCmd(int local_client_id, int back_unit_id, GameClient.SGameUnit uu)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				GameClientUnit gameClientUnit = gameClient.getGameUnit(uu.unit_id_);
				bool unit_unknown = gameClientUnit == null;
				if (unit_unknown)
				{
					gameClientUnit = new GameClientUnit();
					gameClientUnit.unit_id_ = uu.unit_id_;
					gameClientUnit.card_data_ = gameClient.getCardData(uu.card_sid_);
				}
				int insert_index = 0;
				foreach (GameClientUnit roundUnit in gameClient.round_units_)
				{
					bool is_back_unit = roundUnit.unit_id_ == back_unit_id;
					if (is_back_unit)
					{
						break;
					}
					insert_index++;
				}
				gameClient.round_units_.Insert(insert_index, gameClientUnit);
				gameClient.handleAddRoundUnitCmd(back_unit_id, gameClientUnit);
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Rebuilds round_units_ the same way as HandleRoundBeginCmd. It leaves next_round_units_ and
	/// round_count_ unchanged, then passes the moved unit and direction to the client.
	/// </summary>
	private static void handleRefreshRoundUnitCmd(int local_client_id, int mov_unit, byte mov_up, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 16)] IntPtr[] pUnits)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				gameClient.round_units_.Clear();
				for (int i = 0; i < count; i++)
				{
					GameClient.SGameUnit unitData = (GameClient.SGameUnit)Marshal.PtrToStructure(pUnits[i], typeof(GameClient.SGameUnit));
					bool unit_data_missing = unitData == null;
					if (!unit_data_missing)
					{
						GameClientUnit gameClientUnit = gameClient.getGameUnit(unitData.unit_id_);
						bool unit_unknown = gameClientUnit == null;
						if (unit_unknown)
						{
							gameClientUnit = new GameClientUnit();
							gameClientUnit.unit_id_ = unitData.unit_id_;
							gameClientUnit.card_data_ = gameClient.getCardData(unitData.card_sid_);
						}
						gameClient.round_units_.Add(gameClientUnit);
					}
				}
				gameClient.HandleRefreshRoundUnitCmd(mov_unit, mov_up);
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Acts only when the next unit is known and belongs to the local corps. Otherwise the callback
	/// is dropped. When it does act, it forwards and then immediately begins that unit's skill with
	/// a zero argument.
	/// </summary>
	private static void handlePrepareSkillOKCmd(int local_client_id, int cur_unit_id, int next_unit_id)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				GameClientUnit gameUnit = gameClient.getGameUnit(next_unit_id);
				bool unit_missing = gameUnit == null;
				if (!unit_missing)
				{
					bool other_corps = gameUnit.corps_id_ != gameClient.local_corp_id_;
					if (!other_corps)
					{
						gameClient.handlePrepareSkillOKCmd(cur_unit_id, next_unit_id);
						GameClientAdapter.HandleUnitSkillBeginCmd(local_client_id, next_unit_id, 0f);
					}
				}
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Forwards the end of skill selection to the client.
	/// </summary>
	private static void handleFinishSelectSkillCmd(int local_client_id)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				gameClient.handleFinishSelectSkill();
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Forwards the end of the round action to the client.
	/// </summary>
	private static void handleRoundActionOKCmd(int local_client_id)
	{
		try
		{
			GameClient gameClient = GameClientAdapter.getGameClient(local_client_id);
			bool client_missing = gameClient == null;
			if (!client_missing)
			{
				gameClient.handleRoundActionOKCmd();
			}
		}
		catch (Exception e)
		{
			GameClientAdapter.outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// Holds the client being polled in recvMessages, and is null at all other times in this file.
	/// </summary>
	public static GameClient context_client_ = null;

	/// <summary>
	/// Zero means no current client. It is set by the first registration and cleared when the
	/// current client is unregistered.
	/// </summary>
	public static int cur_local_client_id_ = 0;

	/// <summary>
	/// Threshold for outputLog: messages whose level value is above this are dropped.
	/// </summary>
	public static GameClient.EGameLogLevel log_level_ = GameClient.EGameLogLevel.EGameLogLevel_Normal;

	public static Dictionary<int, GameClient> wait_close_clients_ = new Dictionary<int, GameClient>();

	/// <summary>
	/// Keyed by the id from regGameClient, and iterated each update by recvMessages and Net_Update.
	/// </summary>
	public static Dictionary<int, GameClient> game_clients_ = new Dictionary<int, GameClient>();

	/// <summary>
	/// Keyed by the network id set in HandleConnectOKCmd, and removed in closeNetClient.
	/// </summary>
	private static Dictionary<int, GameClient> net_clients_ = new Dictionary<int, GameClient>();

	/// <summary>
	/// Last id handed out; regGameClient increments it and resetClientIDGen sets it back to 0.
	/// </summary>
	private static int local_client_id_gen_ = 0;

	private static OnlineRewardData online_reward_data_ = null;

	private static MondayWelfareData monday_welfare_data_ = null;

	private static Dictionary<int, int> vip_first_buy_dic = null;

	private static Dictionary<int, int> vip_shop_buy_dic = null;

	private static List<int> accept_suc_appearace_inst_id = null;

	private static List<int> accept_faile_appearace_inst_id = null;

	private static List<int> accept_appearace_inst_id = null;

	private static PlayerFashion accept_player_fashion = null;

	private static PlayerWings accept_player_wings = null;

	private static GameClient.playerWarSoul accept_player_war_soul = null;

	private static TimeLimitedLoginData time_limited_login_data_ = null;

	private static GatherCardData gather_card_data_ = null;

	private static Dictionary<int, byte> six_fight_states_ = null;

	private static Dictionary<int, int> accept_player_god_act_score = null;

	private static List<GameClient.PlayerGodCardActTopItem> accept_god_act_top_score = null;

	/// <summary>
	/// Log sink; while it is null, outputLog writes nothing.
	/// </summary>
	public static GameClient.ClientOutputFun outputlog_ = null;

	public static Dictionary<int, List<string>> wait_commands_ = null;

	public static Dictionary<int, List<string>> commands_ = new Dictionary<int, List<string>>();

	public static int command_run_state_ = 0;
}

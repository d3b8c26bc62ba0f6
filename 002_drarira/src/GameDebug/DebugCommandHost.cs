namespace GameDebug
{
	/// <summary>
	/// デバッグがサポートする出力形式を定義
	/// </summary>
	public enum DebugCommandMessage
	{
		/// <summary>
		/// 標準的な出力
		/// </summary>
		Standard = 0x01,
		/// <summary>
		/// エラー
		/// </summary>
		Error = 0x02,
		/// <summary>
		/// 警告
		/// </summary>
		Warning = 0x03,
	}

	/// <summary>
	/// デバッグコマンドの実行器が実装すべきインターフェース
	/// </summary>
	public interface IDebugCommandExecutioner
	{
		/// <summary>
		/// コマンドを実行
		/// 入力をサポートしているプラットフォームではコマンドの入力とこのメソッドが紐付けられる
		/// </summary>
		/// <param name="command">入力されたコマンド</param>
		void ExecuteCommand( string command );
	} // public interface IDebugCommandExecutioner

	/// <summary>
	/// デバッグコマンド入出力を受け取るオブジェクトが実装すべきインターフェース
	/// </summary>
	public interface IDebugEchoListner
	{
		/// <summary>
		/// エコーバックが来た
		/// </summary>
		/// <param name="messageType">エコーメッセージ種別</param>
		/// <param name="text">エコーバックされた文字列</param>
		void Echo( DebugCommandMessage messageType , string text );
	} // public interface IDebugEchoListner

	/// <summary>
	/// デバッグコマンドのターミナルが実装すべきインターフェース
	/// </summary>
	public interface IDebugCommandHost : IDebugEchoListner , IDebugCommandExecutioner
	{
		/// <summary>
		/// デバッグコマンドを登録する
		/// </summary>
		/// <param name="command">デバッグコマンド名称</param>
		/// <param name="description">デバッグコマンドの説明</param>
		/// <param name="callback">コマンド呼び出し時に呼び出されるコールバック</param>
		void RegisterCommand( string command , string description , DebugCommandExecute callback );
		/// <summary>
		/// デバッグコマンドを解除する
		/// </summary>
		/// <param name="command">デバッグコマンド名称</param>
		void UnregisterCommand( string command );

		/// <summary>
		/// エコーを行う（通常表示）
		/// </summary>
		/// <param name="text">表示文字列</param>
		void Echo( string text );
		/// <summary>
		/// エコーを行う（警告表示）
		/// </summary>
		/// <param name="text">表示文字列</param>
		void EchoWarning( string text );
		/// <summary>
		/// エコーを行う（エラー）
		/// </summary>
		/// <param name="text">表示文字列</param>
		void EchoError( string text );
		/// <summary>
		/// エコーリスナーを登録する
		/// </summary>
		/// <param name="listner">エコーリスナー</param>
		void RegisterEchoListner( IDebugEchoListner listner );
		/// <summary>
		/// エコーリスナーを登録解除する
		/// </summary>
		/// <param name="listner">エコーリスナー</param>
		void UnregisterEchoListner( IDebugEchoListner listner );

		/// <summary>
		/// デバッグコマンドの実行器を変更する
		/// </summary>
		/// <param name="executioner">実行器</param>
		void PushExecutioner( IDebugCommandExecutioner executioner );

		/// <summary>
		/// 直前にデバッグコマンドの実行器として登録していた実行器に戻す
		/// </summary>
		void PopExecutioner();
	} // public interface IDebugCommandHost
} // namespace GameDebug

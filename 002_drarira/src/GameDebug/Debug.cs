namespace GameDebug
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// デバッグ文字列等の描画位置をわかりやすくするためのフラグ群
	/// </summary>
	[Flags]
	public enum Alignment
	{
		/// <summary>
		/// 指定なし
		/// </summary>
		None		= 0x0,
		/// <summary>
		/// 左寄せ
		/// </summary>
		Left		= 0x1,
		/// <summary>
		/// 右寄せ
		/// </summary>
		Right		= 0x2,
		/// <summary>
		/// 横方向中央寄せ
		/// </summary>
		HorizontalCenter = 0x4,
		/// <summary>
		/// 上寄せ
		/// </summary>
		Top			= 0x8,
		/// <summary>
		/// 下寄せ
		/// </summary>
		Bottom		= 0x10,
		/// <summary>
		/// 縦方向中央寄せ
		/// </summary>
		VerticalCenter = 0x20,
		/// <summary>
		/// 左上
		/// </summary>
		TopLeft		= Top | Left,
		/// <summary>
		/// 右上
		/// </summary>
		TopRight	= Top | Right,
		/// <summary>
		/// 中央上方
		/// </summary>
		TopCenter	= Top | HorizontalCenter,
		/// <summary>
		/// 左下
		/// </summary>
		BottomLeft	= Bottom | Left,
		/// <summary>
		/// 右下
		/// </summary>
		BottomRight	= Bottom | Right,
		/// <summary>
		/// 中央下方
		/// </summary>
		BottomCenter	= Bottom | HorizontalCenter,
		/// <summary>
		/// 中央左方
		/// </summary>
		CenterLeft	= Left | VerticalCenter,
		/// <summary>
		/// 中央右方
		/// </summary>
		CenterRight	= Right | VerticalCenter,
		/// <summary>
		/// 中央揃え
		/// </summary>
		Center		= VerticalCenter | HorizontalCenter,
	}

	/// <summary>
	/// 数値を文字列化して表示する際のオプション
	/// </summary>
	[Flags]
	public enum AppendNumberOptions
	{
		/// <summary>
		/// オプション指定なし
		/// </summary>
		None				= 0x0,
		/// <summary>
		/// 符号が正の場合は+を付加
		/// </summary>
		PositiveSign		= 0x1,
		/// <summary>
		/// 千の位ごとにグループ化
		/// </summary>
		NumberGroup			= 0x2,
	}

	/// <summary>
	/// 追加デバッグコマンドの登録用デリゲート定義
	/// </summary>
	/// <param name="command">実行されたデバッグコマンド文字列</param>
	/// <param name="arguments">コマンドの引数群</param>
	public delegate void DebugCommandExecute( IDebugCommandHost host , string command , IList<string> arguments );
} // namespace GameDebug

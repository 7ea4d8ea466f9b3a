using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// トウイン再生状態
	/// 
	/// 再生時は再生方向、停止時は復旧方向
	/// </summary>
	public enum Direction
	{
		/// <summary>
		/// 戻る
		/// </summary>
		Reverse = -1,

		/// <summary>
		/// 切り替え
		/// </summary>
		Toggle = 0,

		/// <summary>
		/// 進める
		/// </summary>
		Forward = 1,
	}

	/// <summary>
	/// Tween有効条件
	/// </summary>
	public enum EnableCondition
	{
		/// <summary>
		/// 何もしない
		/// </summary>
		DoNothing,

		/// <summary>
		/// 有効化してから再生
		/// </summary>
		EnableThenPlay,

		/// <summary>
		/// 状態無視
		/// </summary>
		IgnoreDisabledState,
	}

	/// <summary>
	/// Tween停止条件
	/// </summary>
	public enum DisableCondition
	{
		/// <summary>
		/// 戻る完了後に消える
		/// </summary>
		DisableAfterReverse = -1,

		/// <summary>
		/// 何もしない
		/// </summary>
		DoNotDisable = 0,

		/// <summary>
		/// 進む完了後に消える
		/// </summary>
		DisableAfterForward = 1,
	}
}

namespace Kayac.Lobi.SDK
{
	/// <summary>
	/// Lobi API のリクエスト結果ステータス
	/// エディタでの挙動は常に失敗する
	/// </summary>
	public enum APIStatusCode
	{

		/*
		 * リクエスト成功
		 */
		Success = 0,

		/*
		 * ネットワークに接続されていない為、リクエストに失敗しました
		 */
		NetworkError = 100,

		/*
		 * サーバー側のエラーが発生しています。
		 * deprecated. do not use.
		 */
		ResponseError = 101,

		/*
		 * 致命的なエラーが発生しました
		 * 初期化されていないとか、IDがおかしいとか
		 */
		FatalError = 102,
	}
}

// Stand-in for the Lobi SDK's ranking service: no server here. Scores are kept in memory, sends and
// presentations are printed, and the send's callback goes to the named object at once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Kayac.Lobi.SDK
{
	public static class LobiCoreBridge
	{
		public static bool ready = true;

		public static bool IsReady () => ready;
	}

	public static class LobiRankingAPIBridge
	{
		public static readonly Dictionary<string, long> scores = new Dictionary<string, long> ();

		public static void SendRanking (string gameObjectName, string callbackMethodName, string rankingId, long score)
		{
			scores [rankingId] = score;
			Console.WriteLine ("ranking sent: " + rankingId + " " + score);
			GameObject.Find (gameObjectName)?.SendMessage (callbackMethodName, rankingId + " " + APIStatusCode.Success);
		}
	}

	public static class LobiRankingBridge
	{
		public static void PresentRanking () => Console.WriteLine ("ranking shown:" + string.Concat (LobiRankingAPIBridge.scores.Select (s => " " + s.Key + " " + s.Value)));
	}
}

/*
 * Tests the two-player lobby of the tofu track. One copy of the game runs in this process through
 * game.Do. A second copy runs as a child process, fed commands on its standard input, and its
 * screens are read back. The constructor turns multiplayer on and taps the tofu track, so each
 * test starts in "tofumultiplayer". Dispose disconnects, so no listener or peer is left for the
 * next test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

public class lobby : IDisposable {
	public lobby() {
		reverseselect.reverse = timeselect.night = false;
		playersselect.multiplayer = true;
		game.Start();
		game.Do("tap tofu");
	}

	public void Dispose() => Network.Disconnect(200);

	/// <summary>A second copy of the game, hosting with the ae86.</summary>
	sealed class host : IDisposable {
		/// <summary>
		/// Runs the assembly that holds game with dotnet, with input and output piped so that Do
		/// can drive it.
		/// </summary>
		readonly Process copy = Process.Start(new ProcessStartInfo("dotnet", typeof(game).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true });

		public host() {
			// Reads the first screen before sending anything, so each Do then reads exactly its
			// own command's screen.
			Screen();
			foreach (var command in new[] { "tap players", "tap tofu", "tap player1", "tap ae86" }) Do(command);
		}

		public string Do(string command) {
			copy.StandardInput.WriteLine(command);
			return Screen();
		}

		string Screen() {
			var screen = new StringBuilder();
			// Reads lines up to the empty line that game ends each screen with.
			for (string line; (line = copy.StandardOutput.ReadLine()) != ""; ) screen.Append(line + "\n");
			return screen.ToString();
		}

		public void Dispose() {
			copy.Kill();
			copy.WaitForExit();
		}
	}

	static host Join() {
		var other = new host();
		game.Do("tap player2");
		// The keyboard opens holding networkconnnect.connectip, and the "type" command then
		// replaces that text with the loopback address.
		Assert.Contains("keyboard: " + networkconnnect.connectip + "\n", game.Do("tap evo"));
		game.Do("type 127.0.0.1");
		return other;
	}

	[Fact]
	public void Player1PickingACarHostsAndShowsTheAddressAndGo() {
		game.Do("tap player1");
		// Hosting shows the go button and the address, and the car stays held with go False.
		Assert.Contains("go [go]\nipnumber: 127.0.0.1\ngo False, peer Server\n", game.Do("tap ae86"));
		// Connecting to the listen port shows that the host really listens there.
		new TcpClient("127.0.0.1", GameObject.Find("network").GetComponent<networkconnnect>().listenPort).Close();
	}

	[Fact]
	public void Player2TypesTheAddressThatGoConnectsTo() {
		using (Join()) {
			Assert.Contains("peer Client", game.Do("tap go"));
			Assert.Equal("127.0.0.1", networkconnnect.connectip);
		}
	}

	[Fact]
	public void GoOnTheHostCountsDownOnBothPhonesAndReleasesTheCars() {
		using (var other = Join()) {
			game.Do("tap go");
			other.Do("tap go");
			foreach (var text in new[] { "three", "two", "one", "go!!" }) {
				// The first read comes 1.1 s after go and each later one 1 s on, so every check
				// lands just past a counter change.
				var wait = text == "three" ? "wait 1.1" : "wait 1";
				Assert.Contains("counter: " + text + "\ngo False", other.Do(wait));
				Assert.Contains("counter: " + text + "\ngo False", game.Do(wait));
			}
			Assert.Contains("go True", other.Do("wait 1"));
			Assert.Contains("go True", game.Do("wait 1"));
		}
	}

	static void Countdown() {
		game.Do("tap player1");
		game.Do("tap ae86");
		game.Do("tap go");
	}

	[Fact]
	public void PauseStopsTimeAndSoundAndPauseAgainResumes() {
		Countdown();
		game.Do("wait 1.1");
		Assert.Contains("menu [menu]\nretry [retry]\n", game.Do("tap pause"));
		// While paused, the time scale and volume are both 0, so 2 more seconds leave the counter
		// at three.
		Assert.Contains("counter: three\ngo False, peer Server\ntime scale 0, volume 0\n", game.Do("wait 2"));
		Assert.DoesNotContain("retry", game.Do("tap pause"));
		// After resuming, the time scale line is gone, so the car line is followed directly by the
		// screen's closing blank line.
		Assert.Contains("counter: two\ngo False, peer Server\n\n", game.Do("wait 1"));
	}

	[Fact]
	public void MenuAndRetryDisconnectAndLeaveOrReloadTheLobby() {
		Countdown();
		game.Do("tap pause");
		Assert.StartsWith("level tofumultiplayer\nplayer1 [player1]\nplayer2 [player2]\npause [pause]\ngo False, peer Disconnected\n\n", game.Do("tap retry"));
		Countdown();
		game.Do("tap pause");
		Assert.StartsWith("level menu\n", game.Do("tap menu"));
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
	}

	[Fact]
	public void HiddenGoMenuAndRetryDoNothing() {
		var errors = new StringWriter();
		var stderr = Console.Error;
		Console.SetError(errors);
		// Tapping the hidden go must write nothing to the error stream, where a missing receiver
		// or a thrown exception would show.
		game.Do("tap go");
		Console.SetError(stderr);
		Assert.Equal("", errors.ToString());
		Countdown();
		// Hidden menu and retry buttons leave the lobby as it was, with the counter still empty.
		Assert.Contains("counter: \ngo False, peer Server\n", game.Do("tap menu"));
		Assert.Contains("counter: \ngo False, peer Server\n", game.Do("tap retry"));
	}

	[Fact]
	public void TheSideIsChosenBeforeACarAndOnlyOnce() {
		// A car tapped before a side is chosen changes nothing.
		Assert.Contains("player1 [player1]\nplayer2 [player2]\npause [pause]\ngo False, peer Disconnected\n\n", game.Do("tap ae86"));
		game.Do("tap player1");
		game.Do("tap player2");
		// The first side chosen holds, so the later player2 tap doesn't stop the ae86 from
		// hosting.
		Assert.Contains("peer Server", game.Do("tap ae86"));
	}

	[Fact]
	public void TheCounterReadsThreeTwoOneGoAfterEachSecondAndReleasesAtFive() {
		Countdown();
		var texts = new[] { "", "three", "two", "one", "go!!" };
		for (int i = 0; i < 5; i++) {
			// Each step reads 0.96 s in and again 0.04 s later: the first read still shows the old
			// text and the second shows the next one, and the fifth step releases the car.
			Assert.Contains("counter: " + texts[i] + "\ngo False", game.Do("wait 0.96"));
			Assert.Contains(i < 4 ? "counter: " + texts[i + 1] + "\ngo False" : "pause [pause]\ngo True", game.Do("wait 0.04"));
		}
	}
}

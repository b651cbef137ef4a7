using UnityEngine;

// The program's start: does Unity's part for one pass from the versus menu through the warm-up into
// the fight, with a saved game of 500 coins.
GameScene.Build();
GameConstants.updateCoins(500);
UFE.gameMode = GameMode.VersusMode;
VersusMenuListener versus = GameScene.OpenVersusMenu();
Debug.Log("Versus menu: " + versus.player1Name.text + " VS " + versus.player2Name.text);
versus.addHealth();
Debug.Log("Bought health: life " + UFE.config.player1Character.lifePoints + ", coins " + GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().coinsLabel.text);
versus.nextMatchButtonClicked();
Host.Run(40);

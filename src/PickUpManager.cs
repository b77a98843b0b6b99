/*
 * Keeps numberOfPickUps pickups alive at random spots inside the world boundary. Pickup kinds are
 * dealt from a shuffled deck in which index i appears probabilities[i] times. For example,
 * probabilities [3, 1] give a four-card deck that deals index 0 three times in four, and an empty
 * deck is rebuilt. A drawn prefab whose tier is above the player's current tier for its game mode
 * is swapped for a random replacement prefab. The static count, lowered by PickUp.Pop, drives
 * refilling, which waits while any boss exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PickUpManager : MonoBehaviour
{
	public static int CURRENT_PICKUP_COUNT;

	public GameType gameType;

	public int numberOfPickUps;

	public List<GameObject> validPickUpPrefabs;

	public List<int> probabilities;

	public List<GameObject> replacementPickUpPrefabs;

	private List<int> deck;

	private WorldBoundary boundary;

	private Dictionary<GameType, int> tierStatus;

	private GameObject GetValidPickUpPrefab(int index)
	{
		GameObject prefab = this.validPickUpPrefabs[index];
		PickUp pickUp = prefab.GetComponent<PickUp>();
		// gameModeUnlockedIn must be Classic or CodeRed, the only keys filled in Start.
		if (pickUp.tier > this.tierStatus[pickUp.gameModeUnlockedIn])
		{
			prefab = this.replacementPickUpPrefabs[UnityEngine.Random.Range(0, this.replacementPickUpPrefabs.Count)];
		}
		return prefab;
	}

	private int GetRandomPickUpFromDeck()
	{
		// Precondition: the probabilities must add up to at least one, or the rebuilt deck is
		// empty and this index fails.
		int card = this.deck[0];
		this.deck.RemoveAt(0);
		if (this.deck.Count == 0)
		{
			this.GenerateDeck();
		}
		return card;
	}

	private void GenerateDeck()
	{
		this.deck.Clear();
		for (int i = 0; i < this.probabilities.Count; i++)
		{
			int copies = this.probabilities[i];
			for (int j = 0; j < copies; j++)
			{
				this.deck.Add(i);
			}
		}
		GameUtils.Shuffle<int>(this.deck);
	}

	private void Start()
	{
		this.tierStatus = new Dictionary<GameType, int>();
		this.tierStatus.Add(GameType.Classic, AwardManager.instance.GetCurrentTier(GameType.Classic));
		this.tierStatus.Add(GameType.CodeRed, AwardManager.instance.GetCurrentTier(GameType.CodeRed));
		this.deck = new List<int>();
		this.GenerateDeck();
		PickUpManager.CURRENT_PICKUP_COUNT = 0;
		this.boundary = GameObject.FindGameObjectWithTag("worldBounds").GetComponent<WorldBoundary>();
		for (int i = 0; i < this.numberOfPickUps; i++)
		{
			this.SpawnPickUp();
		}
	}

	public void SpawnPickUp()
	{
		Vector3 randomPositionInBoundary = this.boundary.GetRandomPositionInBoundary();
		int randomPickUpFromDeck = this.GetRandomPickUpFromDeck();
		GameObject validPickUpPrefab = this.GetValidPickUpPrefab(randomPickUpFromDeck);
		UnityEngine.Object.Instantiate(validPickUpPrefab, randomPositionInBoundary, Quaternion.identity);
		PickUpManager.CURRENT_PICKUP_COUNT++;
	}

	private void Update()
	{
		if (PickUpManager.CURRENT_PICKUP_COUNT < this.numberOfPickUps && BossSpawnHandler.BOSS_COUNT == 0)
		{
			while (PickUpManager.CURRENT_PICKUP_COUNT != this.numberOfPickUps)
			{
				this.SpawnPickUp();
			}
		}
	}
}

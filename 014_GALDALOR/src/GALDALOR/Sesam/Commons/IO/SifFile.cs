/*
 * Holds a SIF file's cards twice: in read order in Cards and grouped by identifier in
 * CardCollections, with Add keeping both in step. Load pulls cards from a SifReader until it
 * returns null. Save writes Cards back in their original order. GetCardDictionary indexes one
 * identifier group by a chosen data field.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.IO;

namespace GALDALOR.Sesam.Commons.IO
{
	public class SifFile
	{
		public SifFile()
		{
			Cards = new SifCardCollection();
			CardCollections = new Dictionary<string, SifCardCollection>();
		}

		public Dictionary<string, SifCardCollection> CardCollections { get; private set; }

		public SifCardCollection Cards { get; private set; }

		public void Add(SifCard card)
		{
			// The identifier's group is created when its first card arrives.
			Cards.Add(card);
			GetCards(card.Ident, true).Add(card);
		}

		/// <summary>
		/// Each card is keyed by card[keyIndex] cast to int, so with keyIndex 1 a card holding 7
		/// there is stored under 7. A card too short for keyIndex, or two cards with the same key,
		/// throws FormatException. An identifier with no cards gives an empty dictionary.
		/// </summary>
		public Dictionary<int, SifCard> GetCardDictionary(string id, int keyIndex)
		{
			var cards = new Dictionary<int, SifCard>();

			SifCardCollection cardCollection = GetCards(id);
			if (cardCollection != null)
			{
				foreach (SifCard card in cardCollection)
				{
					if (card.Length <= keyIndex)
					{
						throw new FormatException("Error in SIF card, wrong data length. " + card);
					}

					int key = (int)card[keyIndex];

					if (cards.ContainsKey(key))
					{
						throw new FormatException("Key already added.");
					}

					cards.Add(key, card);
				}
			}

			return cards;
		}

		public SifCardCollection GetCards(string id)
		{
			return GetCards(id, false);
		}

		/// <summary>
		/// Without create, a missing identifier returns null rather than an empty collection, so
		/// callers must test for null.
		/// </summary>
		public SifCardCollection GetCards(string id, bool create)
		{
			SifCardCollection collection;
			if (CardCollections.TryGetValue(id, out collection))
				return collection;

			if (create)
			{
				collection = new SifCardCollection();
				CardCollections[id] = collection;
				return collection;
			}

			return null;
		}

		public static SifFile Load(Stream stream, EventHandler<SifReader.ReadProgressEventArgs> progressChanged = null)
		{
			using (var reader = new SifReader(stream))
			{
				return Load(reader, progressChanged);
			}
		}

		public static SifFile Load(SifReader r, EventHandler<SifReader.ReadProgressEventArgs> progressChanged = null)
		{
			if (progressChanged != null)
			{
				// The handler stays attached only while this reader's cards are read.
				r.ProgressChanged += progressChanged;
			}

			var sif = new SifFile();
			while (true)
			{
				SifCard card = r.ReadCard();
				if (card == null)
				{
					break;
				}

				sif.Add(card);
			}

			if (progressChanged != null)
			{
				r.ProgressChanged -= progressChanged;
			}

			return sif;
		}

		public void Save(SifWriter w)
		{
			foreach (var card in Cards)
			{
				card.Write(w);
			}
		}

		public class SifCardCollection : Collection<SifCard>
		{
		}
	}
}

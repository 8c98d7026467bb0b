using gameplaysources;
using Xunit;

// TLMN set classification in CardSet (cards.md §6). A card is rank*4 + suit with rank 0 = A,
// 1 = 2, 2 = 3 … 12 = K; so 8..11 are the 3s, 4..7 the 2s (suits 0, 1 red), 0..3 the aces.
public class CardSetTests
{
    [Theory]
    [InlineData(new byte[] { 11 }, "COC")]                               // single
    [InlineData(new byte[] { 5 }, "QUAN2DO")]                            // red 2
    [InlineData(new byte[] { 6 }, "QUAN2DEN")]                           // black 2
    [InlineData(new byte[] { 8, 9 }, "DOI")]                             // pair
    [InlineData(new byte[] { 4, 5 }, "DOI2")]                            // pair of 2s
    [InlineData(new byte[] { 8, 12 }, "INVALID")]                        // two ranks
    [InlineData(new byte[] { 8, 9, 10 }, "SAM")]                         // triple
    [InlineData(new byte[] { 4, 5, 6 }, "BA2")]                          // triple 2s
    [InlineData(new byte[] { 16, 8, 12 }, "SANH")]                       // 3-4-5, any order
    [InlineData(new byte[] { 44, 48, 0 }, "SANH")]                       // Q-K-A
    [InlineData(new byte[] { 48, 0, 4 }, "INVALID")]                     // K-A-2: no 2 in a straight
    [InlineData(new byte[] { 8, 12, 20 }, "INVALID")]                    // gap
    [InlineData(new byte[] { 8, 9, 10, 11 }, "TUQUY")]                   // four of a kind
    [InlineData(new byte[] { 8, 12, 16, 20 }, "SANH")]                   // 4-card straight
    [InlineData(new byte[] { 8, 9, 12, 13, 16, 17 }, "BADOITHONG")]      // 3 consecutive pairs
    [InlineData(new byte[] { 44, 45, 48, 49, 0, 1 }, "BADOITHONG")]      // QQ-KK-AA
    [InlineData(new byte[] { 8, 12, 16, 20, 24, 28 }, "SANH")]           // 6-card straight
    [InlineData(new byte[] { 8, 9, 12, 13, 16, 17, 20, 21 }, "BONDOITHONG")] // 4 consecutive pairs
    [InlineData(new byte[] { 8, 12, 16, 20, 24 }, "SANH")]               // 5-card straight
    [InlineData(new byte[] { 36, 40, 44, 48, 0 }, "SANH")]               // 10-J-Q-K-A
    [InlineData(new byte[] { 8, 12, 16, 20, 24, 28, 32, 36, 40, 44, 48, 0, 4 }, "INVALID")] // 3..2
    public void Classifies_sets(byte[] cards, string type)
    {
        int expected = (int)typeof(CardSet).GetField("TYPE_" + type).GetValue(null);
        Assert.Equal(expected, new CardSet(cards, 0).getType());
    }

    [Fact]
    public void Sorts_3_up_to_2_with_the_lower_suit_last_so_it_is_the_big_card()
    {
        CardSet set = new CardSet(new byte[] { 4, 0, 8, 9 }, 0);
        Assert.Equal(new byte[] { 9, 8, 0, 4 }, set.getLstcards());
        Assert.Equal(4, set.getBigcard());
        Assert.Equal(8, new CardSet(new byte[] { 8, 9 }, 0).getBigcard());
    }

    [Fact]
    public void Marks_the_3_of_spades_alone_and_within_a_set()
    {
        CardSet alone = new CardSet(new byte[] { 11 }, 0);
        CardSet within = new CardSet(new byte[] { 8, 9, 10, 11 }, 0);
        CardSet without = new CardSet(new byte[] { 8, 9, 10 }, 0);
        Assert.True(alone.isHas3bich() && alone.isGot3bich());
        Assert.True(!within.isHas3bich() && within.isGot3bich());
        Assert.False(without.isHas3bich() || without.isGot3bich());
    }
}

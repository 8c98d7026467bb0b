/*
 * Classifies a set of played cards. The constructor sorts the byte card codes in place and sets
 * type to one of the TYPE_ constants. It also sets one flag when card code 11 is present and
 * another when that code is the only card. A code's rank is code / 4 and its suit is code % 4. In
 * the sort order, ranks 2 to 12 rise in turn, rank 0 comes above them and rank 1 comes above all.
 * The setters overwrite single fields without sorting or classifying again.
 */
using System;
namespace gameplaysources
{
    public class CardSet
    {
        /// <summary>
        /// Type codes written by sort: 1 is a single ordinary card, and 12 marks a set that matches
        /// none of the patterns.
        /// </summary>
        public static int TYPE_COC = 1;
        public static int TYPE_DOI = 2;
        public static int TYPE_SAM = 3;
        public static int TYPE_SANH = 4;
        public static int TYPE_QUAN2DEN = 5;
        public static int TYPE_QUAN2DO = 6;
        public static int TYPE_DOI2 = 7;
        public static int TYPE_BA2 = 8;
        public static int TYPE_BADOITHONG = 9;
        public static int TYPE_TUQUY = 10;
        public static int TYPE_BONDOITHONG = 11;
        public static int TYPE_INVALID = 12;
        public static int TYPE_MUSTHAS3BICH = 13;

        private int turn;
        private byte bigcard;
        private byte mincard;
        private byte[] lstcards;
        private int type;
        private Boolean hasonly3bich;
        private Boolean got3bich;

        public CardSet(byte[] ilstcards, int iturn)
        {
            this.turn = iturn;
            this.lstcards = ilstcards;
            this.hasonly3bich = false;
            this.got3bich = false;
            // The array reference is kept, not copied, so sorting reorders the caller's array as
            // well.
            this.sort();
        }

        public int getLength()
        {
            return this.lstcards.Length;
        }
        /**
         * Sap xep: 3,4,5,6,7,8,9,10, J, Q, K,A,2, and  spade xanh, chuon do, bich den, co ren
         * */
        private void sort()
        {

            // The array must hold at least one card, because bigcard reads the last element after
            // sorting.
            int i, j;
            for (i = 0; i < lstcards.Length; i++)
            {
                // Any card with code 11 sets got3bich; hasonly3bich is set only when that card is
                // the whole set.
                if (lstcards[i] == 11)
                {
                    got3bich = true;
                    if (lstcards.Length == 1)
                    {
                        hasonly3bich = true;
                        break;
                    }
                }
            }
            // Exchange sort over every pair i < j. Ranks 2 to 12 end up rising, then rank 0, then
            // rank 1; within one rank the larger suit value comes first. Example: codes 4, 11, 8
            // (ranks 1, 2, 2) become 11, 8, 4.
            for (i = 0; i < lstcards.Length - 1; i++)
            {
                for (j = i + 1; j < lstcards.Length; j++)
                {

                    if (lstcards[i] / 4 >= 2)
                    {//A,2
                        // Card i has rank 2 or more, so it swaps only with another card of rank 2
                        // or more. A rank 0 or 1 card at j stays after it.
                        if (lstcards[j] / 4 >= 2)
                        {
                            if (lstcards[j] / 4 == lstcards[i] / 4)
                            {
                                if (lstcards[i] % 4 < lstcards[j] % 4)
                                {
                                    byte temp = lstcards[j];
                                    lstcards[j] = lstcards[i];
                                    lstcards[i] = temp;
                                }

                            }
                            else
                            {
                                if (lstcards[i] / 4 > lstcards[j] / 4)
                                {
                                    byte temp = lstcards[j];
                                    lstcards[j] = lstcards[i];
                                    lstcards[i] = temp;
                                }

                            }
                        }

                    }
                    else
                    {
                        // Card i has rank 0 or 1. Cards of the same rank are ordered by suit, and
                        // any card of rank 2 or more moves ahead of it. Rank 0 also moves ahead of
                        // rank 1.
                        if (lstcards[j] / 4 == lstcards[i] / 4)
                        {
                            if (lstcards[i] % 4 < lstcards[j] % 4)
                            {
                                byte temp = lstcards[j];
                                lstcards[j] = lstcards[i];
                                lstcards[i] = temp;
                            }

                        }
                        else
                        {
                            if (lstcards[j] / 4 >= 2)
                            {
                                byte temp = lstcards[j];
                                lstcards[j] = lstcards[i];
                                lstcards[i] = temp;
                            }
                            else
                            {
                                if (lstcards[i] / 4 > lstcards[j] / 4)
                                {
                                    byte temp = lstcards[j];
                                    lstcards[j] = lstcards[i];
                                    lstcards[i] = temp;
                                }

                            }
                        }

                    }

                }
            }

            // The last card after sorting is the highest one. Within the top rank, it is the card
            // with the smallest suit value; for 11, 8, 4 it is 4.
            this.bigcard = lstcards[lstcards.Length - 1];

            //end sort

            if (lstcards.Length == 1)
            { //T1

                // A single card of rank 1 is split by suit value, below 2 versus 2 or more. Every
                // other rank is a plain single.
                if (lstcards[0] / 4 == 1)
                {// ba chat la la 1
                    if (lstcards[0] % 4 < 2)//quan 2 do 
                        setType(TYPE_QUAN2DO);
                    else//quan 2 den
                        setType(TYPE_QUAN2DEN);
                }
                else
                    setType(TYPE_COC);

            }
            else if (lstcards.Length == 2)
            {//t2
                // Two cards are a pair only when their ranks match, and rank 1 pairs get their own
                // type. Two different ranks are invalid.
                if (lstcards[lstcards.Length - 2] / 4 == lstcards[lstcards.Length - 1] / 4)
                {
                    if (lstcards[lstcards.Length - 2] / 4 == 1)//doi 2
                        setType(TYPE_DOI2);
                    else
                        setType(TYPE_DOI); //doi

                }
                else
                {
                    setType(TYPE_INVALID); //cay xi ta
                }

            }
            else if (lstcards.Length == 3)
            {
                //t3	
                if (lstcards[lstcards.Length - 2] / 4 == lstcards[lstcards.Length - 1] / 4 && lstcards[lstcards.Length - 2] / 4 == lstcards[lstcards.Length - 3] / 4)
                { //sam = tuco


                    // Three of one rank: a rank 1 triple gets its own type.
                    if (lstcards[lstcards.Length - 3] / 4 == 1)//ba doi 2
                        setType(TYPE_BA2);
                    else setType(TYPE_SAM); //xam

                }
                else if (lstcards[lstcards.Length - 1] / 4 == 1)//3 3 A
                    setType(TYPE_INVALID);//cay xi ta
                else if (lstcards[lstcards.Length - 1] / 4 == 0)
                { //Q K A :aceQK
                    // With rank 0 on top, three cards form a run only as ranks 11, 12 and 0. A
                    // rank 1 top card was already rejected, so no run contains rank 1.
                    if (lstcards[lstcards.Length - 2] / 4 == 12 && lstcards[lstcards.Length - 3] / 4 == 11)
                        setType(TYPE_SANH);   //sanh of 3
                    else
                        setType(TYPE_INVALID); //cay xi ta

                }
                else if (lstcards[lstcards.Length - 1] / 4 == lstcards[lstcards.Length - 2] / 4 + 1 && lstcards[lstcards.Length - 2] / 4 == lstcards[lstcards.Length - 3] / 4 + 1)
                    setType(TYPE_SANH);  // sanh of 3
                else
                    setType(TYPE_INVALID);//cay xi ta

            }
            else if (lstcards.Length == 4)
            {//t4
                // Four of one rank, rank 1 included, is TYPE_TUQUY. Otherwise the three-card run
                // rules apply, with rank 0 on top needing ranks 10, 11 and 12 below it.
                if (lstcards[lstcards.Length - 1] / 4 == lstcards[lstcards.Length - 2] / 4 && lstcards[lstcards.Length - 2] / 4 == lstcards[lstcards.Length - 3] / 4
                && lstcards[lstcards.Length - 3] / 4 == lstcards[lstcards.Length - 4] / 4)
                    setType(TYPE_TUQUY);
                else if (lstcards[lstcards.Length - 1] / 4 == 1)//3 3 3 A
                    setType(TYPE_INVALID);//cay xi ta
                else if (lstcards[lstcards.Length - 1] / 4 == 0)
                { //Q K A :aceQK
                    if (lstcards[lstcards.Length - 2] / 4 == 12 && lstcards[lstcards.Length - 3] / 4 == 11 && lstcards[lstcards.Length - 4] / 4 == 10)
                        setType(TYPE_SANH); //sanh of 4
                    else
                        setType(TYPE_INVALID);//3 3 3 x

                }
                else if (lstcards[lstcards.Length - 1] / 4 == lstcards[lstcards.Length - 2] / 4 + 1 && lstcards[lstcards.Length - 2] / 4 == lstcards[lstcards.Length - 3] / 4 + 1 && lstcards[lstcards.Length - 3] / 4 == lstcards[lstcards.Length - 4] / 4 + 1)
                    setType(TYPE_SANH);  //sanh of 4
                else
                    setType(TYPE_INVALID); //cay xi ta

            }
            else if (lstcards.Length == 6)
            {
                // Six cards whose top two share a rank can only be three pairs in a row. Rank 0 on
                // top needs pairs of ranks 11 and 12. Example: ranks 10, 10, 11, 11, 12, 12 pass,
                // since each pair is one rank above the pair below.
                if (lstcards[lstcards.Length - 1] / 4 == lstcards[lstcards.Length - 2] / 4)
                {
                    if (lstcards[lstcards.Length - 1] / 4 == 1)//3 3 A, A 
                        setType(TYPE_INVALID);//cay xi ta
                    else if (lstcards[lstcards.Length - 1] / 4 == 0)
                    {

                        if (lstcards[lstcards.Length - 3] / 4 == lstcards[lstcards.Length - 4] / 4 && lstcards[lstcards.Length - 5] / 4 == lstcards[lstcards.Length - 6] / 4
                            && lstcards[lstcards.Length - 3] / 4 == 12 && lstcards[lstcards.Length - 5] / 4 == 11)
                            setType(TYPE_BADOITHONG);  // ba doi thong
                        else
                            setType(TYPE_INVALID); //cay xi ta

                    }
                    else if (lstcards[lstcards.Length - 1] / 4 == lstcards[lstcards.Length - 2] / 4 && lstcards[lstcards.Length - 3] / 4 == lstcards[lstcards.Length - 4] / 4 && lstcards[lstcards.Length - 5] / 4 == lstcards[lstcards.Length - 6] / 4
                        && lstcards[lstcards.Length - 1] / 4 == lstcards[lstcards.Length - 3] / 4 + 1 && lstcards[lstcards.Length - 3] / 4 == lstcards[lstcards.Length - 5] / 4 + 1)
                        setType(TYPE_BADOITHONG); //ba doi thong
                    else
                        setType(TYPE_INVALID); //cay xi ta
                }
                else if (lstcards[lstcards.Length - 1] / 4 == 0)
                {
                    // Six cards with rank 0 on top form a run only as ranks 8 through 12 followed
                    // by rank 0.
                    if (lstcards[lstcards.Length - 2] / 4 == 12 && lstcards[lstcards.Length - 3] / 4 == 11 && lstcards[lstcards.Length - 4] / 4 == 10 && lstcards[lstcards.Length - 5] / 4 == 9
                        && lstcards[lstcards.Length - 6] / 4 == 8)
                        setType(TYPE_SANH);

                    else
                        setType(TYPE_INVALID);
                }
                else
                {
                    // Otherwise each of the six ranks must be exactly one above the card before
                    // it.
                    if (lstcards[lstcards.Length - 1] / 4 == lstcards[lstcards.Length - 2] / 4 + 1 && lstcards[lstcards.Length - 2] / 4 == lstcards[lstcards.Length - 3] / 4 + 1
                        && lstcards[lstcards.Length - 3] / 4 == lstcards[lstcards.Length - 4] / 4 + 1 && lstcards[lstcards.Length - 4] / 4 == lstcards[lstcards.Length - 5] / 4 + 1
                        && lstcards[lstcards.Length - 5] / 4 == lstcards[lstcards.Length - 6] / 4 + 1)
                        setType(TYPE_SANH);
                    else
                        setType(TYPE_INVALID);
                }
            }
            else if (lstcards.Length == 8)
            {
                // Eight cards follow the six-card rules with one more pair. Four pairs must rise
                // by one rank each, and a rank 0 top pair needs pairs of 10, 11 and 12 below it.
                if (lstcards[lstcards.Length - 1] / 4 == lstcards[lstcards.Length - 2] / 4)
                {
                    if (lstcards[lstcards.Length - 1] / 4 == 1)//3 3 3 3 2 2 2 2
                        setType(TYPE_INVALID);//cay xi ta

                    else if (lstcards[lstcards.Length - 1] / 4 == 0)
                    {

                        if (lstcards[lstcards.Length - 3] / 4 == lstcards[lstcards.Length - 4] / 4 && lstcards[lstcards.Length - 5] / 4 == lstcards[lstcards.Length - 6] / 4
                             && lstcards[lstcards.Length - 7] / 4 == lstcards[lstcards.Length - 8] / 4 && lstcards[lstcards.Length - 3] / 4 == 12 && lstcards[lstcards.Length - 5] / 4 == 11
                             && lstcards[lstcards.Length - 7] / 4 == 10)
                            setType(TYPE_BONDOITHONG);//bon doi thong


                        else
                            setType(TYPE_INVALID); //cay xi ta

                    }
                    else if (lstcards[lstcards.Length - 1] / 4 == lstcards[lstcards.Length - 2] / 4 && lstcards[lstcards.Length - 3] / 4 == lstcards[lstcards.Length - 4] / 4 && lstcards[lstcards.Length - 5] / 4 == lstcards[lstcards.Length - 6] / 4
                        && lstcards[lstcards.Length - 7] / 4 == lstcards[lstcards.Length - 8] / 4 && lstcards[lstcards.Length - 1] / 4 == lstcards[lstcards.Length - 3] / 4 + 1 && lstcards[lstcards.Length - 3] / 4 == lstcards[lstcards.Length - 5] / 4 + 1
                        && lstcards[lstcards.Length - 5] / 4 == lstcards[lstcards.Length - 7] / 4 + 1)
                        setType(TYPE_BONDOITHONG);//bon doi thong

                    else
                        setType(TYPE_INVALID); //cay xi ta
                }
                else if (lstcards[lstcards.Length - 1] / 4 == 0)//sanh
                {
                    // An eight-card run ending in rank 0 must hold ranks 6 through 12 below it.
                    if (lstcards[lstcards.Length - 2] / 4 == 12 && lstcards[lstcards.Length - 3] / 4 == 11 && lstcards[lstcards.Length - 4] / 4 == 10 && lstcards[lstcards.Length - 5] / 4 == 9
                        && lstcards[lstcards.Length - 6] / 4 == 8 && lstcards[lstcards.Length - 7] / 4 == 7 && lstcards[lstcards.Length - 8] / 4 == 6)
                        setType(TYPE_SANH);

                    else
                        setType(TYPE_INVALID);//cay xi ta

                }
                else if (lstcards[lstcards.Length - 1] / 4 == lstcards[lstcards.Length - 2] / 4 + 1 && lstcards[lstcards.Length - 2] / 4 == lstcards[lstcards.Length - 3] / 4 + 1 && lstcards[lstcards.Length - 3] / 4 == lstcards[lstcards.Length - 4] / 4 + 1 && lstcards[lstcards.Length - 4] / 4 == lstcards[lstcards.Length - 5] / 4 + 1
                    && lstcards[lstcards.Length - 5] / 4 == lstcards[lstcards.Length - 6] / 4 + 1 && lstcards[lstcards.Length - 6] / 4 == lstcards[lstcards.Length - 7] / 4 + 1 && lstcards[lstcards.Length - 7] / 4 == lstcards[lstcards.Length - 8] / 4 + 1)
                    setType(TYPE_SANH); //sanh 8 la
                else
                    setType(TYPE_INVALID);//cay xi ta
            }
            else
            {
                // Lengths 5, 7, and 9 or more land here and can only be runs. flag stays true
                // until a gap in the ranks is found.
                bool flag = true;
                int tokencount = lstcards.Length;

                if (lstcards[lstcards.Length - 1] / 4 == 1)
                    setType(TYPE_INVALID);//cay xi ta

                else if (lstcards[lstcards.Length - 1] / 4 == 0)
                {
                    // With rank 0 on top, the card before it must be rank 12, and every card up to
                    // that one must rise by exactly one rank. Example: ranks 9, 10, 11, 12, 0 pass
                    // the checks 9→10, 10→11, 11→12.
                    if (lstcards[lstcards.Length - 2] / 4 == 12)
                    {
                        for (i = 0; i < lstcards.Length - 2; i++)
                        {
                            if (lstcards[i] / 4 + 1 != lstcards[i + 1] / 4)
                            {
                                flag = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                    if (flag == true)
                        setType(TYPE_SANH); //sanh of 5
                    else
                        setType(TYPE_INVALID); //cay xi ta

                }
                else
                { //lstcards[lstcards.Length-1] is other than {0,1}
                    // For any other top rank, every neighbouring pair must rise by exactly one
                    // rank. Ranks 2, 3, 4, 5, 6 form a run, while a repeated rank breaks it.
                    for (i = 0; i < lstcards.Length - 1; i++)
                    {
                        if (lstcards[i] / 4 + 1 != lstcards[i + 1] / 4)
                        {
                            flag = false;
                            break;
                        }
                    }
                    if (flag == true)
                        setType(TYPE_SANH); //sanh
                    else
                        setType(TYPE_INVALID); //cay xi ta

                }

            }
        }


        public int getTurn()
        {
            return this.turn;
        }
        public void setTurn(int turn)
        {
            this.turn = turn;
        }
        public byte getBigcard()
        {
            return this.bigcard;
        }
        public void setBigcard(byte maxcard)
        {
            this.bigcard = maxcard;
        }
        public byte getMincard()
        {
            return this.mincard;
        }
        public void setMincard(byte mincard)
        {
            this.mincard = mincard;
        }
        public int getType()
        {
            return this.type;
        }
        public void setType(int type)
        {
            this.type = type;
        }
        public byte[] getLstcards()
        {
            return this.lstcards;
        }
        /// <summary>
        /// Replaces the array without sorting or classifying again, so type, bigcard and the flags
        /// still describe the earlier cards.
        /// </summary>
        public void setLstcards(byte[] lstcards)
        {
            this.lstcards = lstcards;
        }
        /// <summary>
        /// Returns hasonly3bich, which is true only for a one-card set with code 11. isGot3bich
        /// covers any set that contains that code.
        /// </summary>
        public Boolean isHas3bich()
        {
            return this.hasonly3bich;
        }
        public void setHas3bich(Boolean has3bich)
        {
            this.hasonly3bich = has3bich;
        }
        public Boolean isGot3bich()
        {
            return this.got3bich;
        }
        public void setGot3bich(Boolean got3bich)
        {
            this.got3bich = got3bich;
        }


    }

}

/*
 * Joins the line members of types 1 and 10 in a node and member model held in mw's static 1-based
 * arrays. Where one member's end lies on another member, the code splits that member and links the
 * two with extra members of types 2 and 3. A first pass handles ends lying strictly inside a
 * member. A second pass handles ends that coincide with an already split end of a member from
 * another unit. A last pass spreads each unit's mg evenly over its nodes. The passes must run in
 * this order, because the second reads the p1 and p2 flags the first sets.
 */
using System;
namespace wallstat1
{
    public partial class input
    {
        /// <summary>
        /// Takes no arguments and returns nothing; all its work is done by mutating mw's arrays and
        /// the statics SprOrg and EleOrg. It writes nodes at indices past mw.EleInc and members at
        /// indices past mw.SprInc, so every per-node and per-member array needs room for the
        /// entries it appends. x, y, z, b, h, mg and UnitID are read by node index, and S_i, S_j,
        /// typ, p1, p2 and ParmID by member index.
        /// </summary>
        public static void joint()
        {
            // SprOrg is the live bound of the first pass and is incremented alongside mw.SprInc at
            // each append. Because the loop tests it on every iteration, halves created by a split
            // are themselves visited later as i and as j.
            SprOrg = mw.SprInc;
            EleOrg = mw.EleInc;
            int i;
            int j;
            // Holds the squared length of a cross product and is reused by both collinearity tests
            // inside the pair loop.
            double buffer;
            //松弛运算，四表面是否在同一平面上
            for (i = 1; i < SprOrg + 1; i++)
            {
                // Every ordered pair is tried, so (i, j) and (j, i) are separate cases. Each case
                // only ever splits member i and moves an end of member j; the roles swap when the
                // pair comes round the other way.
                for (j = 1; j < SprOrg + 1; j++)
                {
                    if (i != j)
                    {
                        // Both members must be of type 1 or 10. The type 2 and 3 links appended
                        // below fail this test, so the growing loops never try to join them.
                        if (mw.typ[i] == 1 || mw.typ[i] == 10)
                        {
                            if (mw.typ[j] == 1 || mw.typ[j] == 10)
                            {
                                // A p1 value of 2 on either member takes it out of joining
                                // altogether, as the start, the end and the target.
                                if (mw.p1[i] != 2 && mw.p1[j] != 2)
                                {
                                    // buffer is |u × v|², where u runs from i's start to i's end
                                    // and v runs from i's start to j's start; it is near zero when
                                    // j's start lies on the line through member i. Example: i from
                                    // (0,0,0) to (4,0,0) and j starting at (2,0,0.01) give u × v =
                                    // (0, -0.04, 0) and buffer 0.0016, so that point is treated as
                                    // off the line.
                                    buffer = ((mw.y[mw.S_j[i]] - mw.y[mw.S_i[i]]) * (mw.z[mw.S_i[j]] - mw.z[mw.S_i[i]]) - (mw.z[mw.S_j[i]] - mw.z[mw.S_i[i]]) * (mw.y[mw.S_i[j]] - mw.y[mw.S_i[i]]))
                                    * ((mw.y[mw.S_j[i]] - mw.y[mw.S_i[i]]) * (mw.z[mw.S_i[j]] - mw.z[mw.S_i[i]]) - (mw.z[mw.S_j[i]] - mw.z[mw.S_i[i]]) * (mw.y[mw.S_i[j]] - mw.y[mw.S_i[i]]))
                                    + ((mw.z[mw.S_j[i]] - mw.z[mw.S_i[i]]) * (mw.x[mw.S_i[j]] - mw.x[mw.S_i[i]]) - (mw.x[mw.S_j[i]] - mw.x[mw.S_i[i]]) * (mw.z[mw.S_i[j]] - mw.z[mw.S_i[i]]))
                                    * ((mw.z[mw.S_j[i]] - mw.z[mw.S_i[i]]) * (mw.x[mw.S_i[j]] - mw.x[mw.S_i[i]]) - (mw.x[mw.S_j[i]] - mw.x[mw.S_i[i]]) * (mw.z[mw.S_i[j]] - mw.z[mw.S_i[i]]))
                                    + ((mw.x[mw.S_j[i]] - mw.x[mw.S_i[i]]) * (mw.y[mw.S_i[j]] - mw.y[mw.S_i[i]]) - (mw.y[mw.S_j[i]] - mw.y[mw.S_i[i]]) * (mw.x[mw.S_i[j]] - mw.x[mw.S_i[i]]))
                                    * ((mw.x[mw.S_j[i]] - mw.x[mw.S_i[i]]) * (mw.y[mw.S_i[j]] - mw.y[mw.S_i[i]]) - (mw.y[mw.S_j[i]] - mw.y[mw.S_i[i]]) * (mw.x[mw.S_i[j]] - mw.x[mw.S_i[i]]));
                                    // The tolerance applies to a squared area, so it scales with
                                    // the fourth power of the length unit and is not a distance;
                                    // 0.001 squared-area units allow far less than 0.001 of offset
                                    // on a long member.
                                    if (Math.Abs(buffer) < 0.001)
                                    {
                                        // Requires j's start to be strictly between i's ends on at
                                        // least one axis, with i's start holding the smaller
                                        // coordinate on that axis. A member i from (4,0,0) to
                                        // (0,0,0) therefore never matches a point at (2,0,0), and
                                        // a point exactly at either end of i never matches.
                                        if ((mw.x[mw.S_i[j]] > mw.x[mw.S_i[i]] && mw.x[mw.S_i[j]] < mw.x[mw.S_j[i]]) || (mw.y[mw.S_i[j]] > mw.y[mw.S_i[i]] && mw.y[mw.S_i[j]] < mw.y[mw.S_j[i]]) || (mw.z[mw.S_i[j]] > mw.z[mw.S_i[i]] && mw.z[mw.S_i[j]] < mw.z[mw.S_j[i]]))
                                        {
                                            // Only a j start with p1 equal to 0 is attached.
                                            // Starts of halves produced by a split carry p1 equal
                                            // to 1 from the lines below and are left to the second
                                            // pass.
                                            if (mw.p1[j] == 0)
                                            {
                                                // Creates the split node on member i at the exact
                                                // position of j's start. It takes unit, b, h, mg and
                                                // Side_ParmID from i's start node, so it belongs to
                                                // i's unit rather than j's.
                                                mw.EleInc++;
                                                mw.UnitID[mw.EleInc] = mw.UnitID[mw.S_i[i]];
                                                mw.x[mw.EleInc] = mw.x[mw.S_i[j]];
                                                mw.y[mw.EleInc] = mw.y[mw.S_i[j]];
                                                mw.z[mw.EleInc] = mw.z[mw.S_i[j]];
                                                mw.b[mw.EleInc] = mw.b[mw.S_i[i]];
                                                mw.h[mw.EleInc] = mw.h[mw.S_i[i]];
                                                mw.mg[mw.EleInc] = mw.mg[mw.S_i[i]];
                                                mw.Side_ParmID[mw.EleInc] = mw.Side_ParmID[mw.S_i[i]];
                                                // Appends the far half of member i, from the split
                                                // node to i's old end, and shortens member i to stop
                                                // at the split node. The new index is above i, so
                                                // the outer loop reaches it later.
                                                mw.SprInc++;
                                                SprOrg++;
                                                mw.S_j[mw.SprInc] = mw.S_j[i];
                                                mw.S_j[i] = mw.EleInc;
                                                mw.S_i[mw.SprInc] = mw.EleInc;
                                                // The new half inherits i's end flag. i's end is
                                                // then flagged 1 because it now sits on the split,
                                                // and the new half's start is flagged 1 for the same
                                                // reason; the second pass searches from ends flagged
                                                // this way.
                                                mw.p2[mw.SprInc] = mw.p2[i];
                                                mw.p2[i] = 1;
                                                mw.p1[mw.SprInc] = 1;
                                                // ParmID and the type, 1 or 10, carry over so both
                                                // halves behave as the same kind of member.
                                                mw.ParmID[mw.SprInc] = mw.ParmID[i];
                                                if (mw.typ[i] == 1)
                                                {
                                                    mw.typ[mw.SprInc] = 1;
                                                }
                                                else
                                                {
                                                    mw.typ[mw.SprInc] = 10;
                                                }
                                                // Moves j's start by half of b from i's start node
                                                // on each axis along which j runs, towards j's end,
                                                // opening a gap for the links below. Axis pairs are
                                                // tried first (x and z, then y and z, then x and y),
                                                // then single axes. Example: j from (0,0,0) to
                                                // (3,0,4) with b = 0.2 moves its start to
                                                // (0.1,0,0.1); a j varying on all three axes takes
                                                // this first branch and keeps its y.
                                                if (Math.Abs(mw.x[mw.S_j[j]] - mw.x[mw.S_i[j]]) > 0.0001 && Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    if (mw.x[mw.S_i[j]] > mw.x[mw.S_j[j]]) { mw.x[mw.S_i[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.x[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    if (mw.z[mw.S_i[j]] > mw.z[mw.S_j[j]]) { mw.z[mw.S_i[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.z[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    //j单元i节点沿两节点连线的水平投影方向偏移量
                                                }
                                                else if (Math.Abs(mw.y[mw.S_j[j]] - mw.y[mw.S_i[j]]) > 0.0001 && Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    // Here j runs in y and z but not x, so y and z each
                                                    // move by b/2 towards j's end.
                                                    if (mw.y[mw.S_i[j]] > mw.y[mw.S_j[j]]) { mw.y[mw.S_i[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.y[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    if (mw.z[mw.S_i[j]] > mw.z[mw.S_j[j]]) { mw.z[mw.S_i[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.z[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2; }
                                                }
                                                else if (Math.Abs(mw.x[mw.S_j[j]] - mw.x[mw.S_i[j]]) > 0.0001 && Math.Abs(mw.y[mw.S_j[j]] - mw.y[mw.S_i[j]]) > 0.0001)
                                                {
                                                    // Here j runs in x and y with z constant, so both x
                                                    // and y move by b/2 towards j's end.
                                                    if (mw.x[mw.S_i[j]] > mw.x[mw.S_j[j]]) { mw.x[mw.S_i[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.x[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    if (mw.y[mw.S_i[j]] > mw.y[mw.S_j[j]]) { mw.y[mw.S_i[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.y[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2; }
                                                }
                                                else if (Math.Abs(mw.x[mw.S_j[j]] - mw.x[mw.S_i[j]]) > 0.0001)
                                                {
                                                    // When j runs along x only, its start always moves
                                                    // by +b/2, whichever way j points.
                                                    mw.x[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2;
                                                }
                                                else if (Math.Abs(mw.y[mw.S_j[j]] - mw.y[mw.S_i[j]]) > 0.0001)
                                                {
                                                    // When j runs along y only, the offset is h/2 if
                                                    // member i has a z extent and b/2 if i is level in
                                                    // z.
                                                    if (Math.Abs(mw.z[mw.S_i[i]] - mw.z[mw.S_j[i]]) > 0.0001) { mw.y[mw.S_i[j]] += mw.h[mw.S_i[i]]/2; }
                                                    else { mw.y[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2; }
                                                }
                                                else if (Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    // When j runs along z only, its start moves by +h/2
                                                    // of i's start node. If j has no length on any axis,
                                                    // none of these branches runs and the start is not
                                                    // moved.
                                                    mw.z[mw.S_i[j]] += mw.h[mw.S_i[i]]/2;
                                                }
                                                // Appends a type 2 link from the split node on i to
                                                // j's moved start. Both of its end flags are 0, and
                                                // its ParmID is the Side_ParmID of j's start node.
                                                mw.SprInc++;
                                                SprOrg++;
                                                mw.S_i[mw.SprInc] = mw.EleInc;
                                                mw.S_j[mw.SprInc] = mw.S_i[j];
                                                mw.p1[mw.SprInc] = 0;
                                                mw.p2[mw.SprInc] = 0;
                                                mw.ParmID[mw.SprInc] = mw.Side_ParmID[mw.S_i[j]];
                                                mw.typ[mw.SprInc] = 2;
                                                // Adds a copy of j's start node, taken after the
                                                // offset, in j's unit with j's b, h and mg. This
                                                // copy becomes j's new start, while the original
                                                // node stays as the meeting point of both links.
                                                mw.EleInc++;
                                                mw.UnitID[mw.EleInc] = mw.UnitID[mw.S_i[j]];
                                                mw.x[mw.EleInc] = mw.x[mw.S_i[j]];
                                                mw.y[mw.EleInc] = mw.y[mw.S_i[j]];
                                                mw.z[mw.EleInc] = mw.z[mw.S_i[j]];
                                                mw.b[mw.EleInc] = mw.b[mw.S_i[j]];
                                                mw.h[mw.EleInc] = mw.h[mw.S_i[j]];
                                                mw.mg[mw.EleInc] = mw.mg[mw.S_i[j]];
                                                // Appends a type 3 link from j's original start node
                                                // to the copy, with ParmID equal to Side_ParmID plus
                                                // 100. Its p2 holds SprInc - 1, the index of the
                                                // type 2 link just added, so on type 3 links p2 is a
                                                // member index rather than a 0/1 flag.
                                                mw.SprInc++;
                                                SprOrg++;
                                                mw.S_i[mw.SprInc] = mw.S_i[j];
                                                mw.S_j[mw.SprInc] = mw.EleInc;
                                                mw.p1[mw.SprInc] = 0;
                                                mw.p2[mw.SprInc] = mw.SprInc - 1;
                                                mw.ParmID[mw.SprInc] = mw.Side_ParmID[mw.S_i[j]] + 100;
                                                mw.typ[mw.SprInc] = 3;
                                                // Rebinding j's start must come last. Every line
                                                // above reads the original node through S_i[j], and
                                                // doing this earlier would make the link, the copy
                                                // and its data refer to the copy itself.
                                                mw.S_i[j] = mw.EleInc;
                                            }

                                        }
                                    }
                                    // The same collinearity test for j's end node. If the block
                                    // above has just split i, this tests against i's new, shorter
                                    // end.
                                    buffer = ((mw.y[mw.S_j[i]] - mw.y[mw.S_i[i]]) * (mw.z[mw.S_j[j]] - mw.z[mw.S_i[i]]) - (mw.z[mw.S_j[i]] - mw.z[mw.S_i[i]]) * (mw.y[mw.S_j[j]] - mw.y[mw.S_i[i]]))
                                          * ((mw.y[mw.S_j[i]] - mw.y[mw.S_i[i]]) * (mw.z[mw.S_j[j]] - mw.z[mw.S_i[i]]) - (mw.z[mw.S_j[i]] - mw.z[mw.S_i[i]]) * (mw.y[mw.S_j[j]] - mw.y[mw.S_i[i]]))
                                        + ((mw.z[mw.S_j[i]] - mw.z[mw.S_i[i]]) * (mw.x[mw.S_j[j]] - mw.x[mw.S_i[i]]) - (mw.x[mw.S_j[i]] - mw.x[mw.S_i[i]]) * (mw.z[mw.S_j[j]] - mw.z[mw.S_i[i]]))
                                          * ((mw.z[mw.S_j[i]] - mw.z[mw.S_i[i]]) * (mw.x[mw.S_j[j]] - mw.x[mw.S_i[i]]) - (mw.x[mw.S_j[i]] - mw.x[mw.S_i[i]]) * (mw.z[mw.S_j[j]] - mw.z[mw.S_i[i]]))
                                        + ((mw.x[mw.S_j[i]] - mw.x[mw.S_i[i]]) * (mw.y[mw.S_j[j]] - mw.y[mw.S_i[i]]) - (mw.y[mw.S_j[i]] - mw.y[mw.S_i[i]]) * (mw.x[mw.S_j[j]] - mw.x[mw.S_i[i]]))
                                          * ((mw.x[mw.S_j[i]] - mw.x[mw.S_i[i]]) * (mw.y[mw.S_j[j]] - mw.y[mw.S_i[i]]) - (mw.y[mw.S_j[i]] - mw.y[mw.S_i[i]]) * (mw.x[mw.S_j[j]] - mw.x[mw.S_i[i]]));
                                    if (Math.Abs(buffer) < 0.001)
                                    {
                                        // The same strictly-between test as for the start, now
                                        // applied to j's end and requiring i's start to hold the
                                        // smaller coordinate on the matching axis.
                                        if ((mw.x[mw.S_j[j]] > mw.x[mw.S_i[i]] && mw.x[mw.S_j[j]] < mw.x[mw.S_j[i]]) || (mw.y[mw.S_j[j]] > mw.y[mw.S_i[i]] && mw.y[mw.S_j[j]] < mw.y[mw.S_j[i]]) || (mw.z[mw.S_j[j]] > mw.z[mw.S_i[i]] && mw.z[mw.S_j[j]] < mw.z[mw.S_j[i]]))
                                        {
                                            // j's end is attached only when its p2 flag is 0. Ends
                                            // already flagged 1 by an earlier split are skipped
                                            // here.
                                            if (mw.p2[j] == 0)
                                            {
                                                // Splits i at j's end in the same way as for the
                                                // start. The split node takes unit and section data
                                                // from i's start node, and the appended half takes
                                                // over i's old end with the same flag handling.
                                                mw.EleInc++;
                                                mw.UnitID[mw.EleInc] = mw.UnitID[mw.S_i[i]];
                                                mw.x[mw.EleInc] = mw.x[mw.S_j[j]];
                                                mw.y[mw.EleInc] = mw.y[mw.S_j[j]];
                                                mw.z[mw.EleInc] = mw.z[mw.S_j[j]];
                                                mw.b[mw.EleInc] = mw.b[mw.S_i[i]];
                                                mw.h[mw.EleInc] = mw.h[mw.S_i[i]];
                                                mw.mg[mw.EleInc] = mw.mg[mw.S_i[i]];
                                                mw.Side_ParmID[mw.EleInc] = mw.Side_ParmID[mw.S_i[i]];
                                                mw.SprInc++;
                                                SprOrg++;
                                                mw.S_j[mw.SprInc] = mw.S_j[i];
                                                mw.S_j[i] = mw.EleInc;
                                                mw.S_i[mw.SprInc] = mw.EleInc;
                                                mw.p1[mw.SprInc] = 1;
                                                mw.p2[mw.SprInc] = mw.p2[i];
                                                mw.p2[i] = 1;
                                                
                                                mw.ParmID[mw.SprInc] = mw.ParmID[i];
                                                if (mw.typ[i] == 1)
                                                {
                                                    mw.typ[mw.SprInc] = 1;
                                                }
                                                else
                                                {
                                                    mw.typ[mw.SprInc] = 10;
                                                }

                                                // Moves j's end by half of b towards j's start on
                                                // the two-axis branches. Example: j from (0,0,0) to
                                                // (3,0,4) with b = 0.2 moves its end to (2.9,0,3.9).
                                                if (Math.Abs(mw.x[mw.S_j[j]] - mw.x[mw.S_i[j]]) > 0.0001 && Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    if (mw.x[mw.S_j[j]] > mw.x[mw.S_i[j]]) { mw.x[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.x[mw.S_j[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    if (mw.z[mw.S_j[j]] > mw.z[mw.S_i[j]]) { mw.z[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.z[mw.S_j[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    //j单元i节点沿两节点连线的水平投影方向偏移量
                                                }
                                                else if (Math.Abs(mw.y[mw.S_j[j]] - mw.y[mw.S_i[j]]) > 0.0001 && Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    if (mw.y[mw.S_j[j]] > mw.y[mw.S_i[j]]) { mw.y[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.y[mw.S_j[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    if (mw.z[mw.S_j[j]] > mw.z[mw.S_i[j]]) { mw.z[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.z[mw.S_j[j]] += mw.b[mw.S_i[i]] / 2; }
                                                }
                                                else if (Math.Abs(mw.x[mw.S_j[j]] - mw.x[mw.S_i[j]]) > 0.0001 && Math.Abs(mw.y[mw.S_j[j]] - mw.y[mw.S_i[j]]) > 0.0001)
                                                {
                                                    if (mw.x[mw.S_j[j]] > mw.x[mw.S_i[j]]) { mw.x[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.x[mw.S_j[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    if (mw.y[mw.S_j[j]] > mw.y[mw.S_i[j]]) { mw.y[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.y[mw.S_j[j]] += mw.b[mw.S_i[i]] / 2; }
                                                }
                                                else if (Math.Abs(mw.x[mw.S_i[j]] - mw.x[mw.S_j[j]]) > 0.0001)
                                                {
                                                    // The single-axis cases subtract, mirroring the
                                                    // start case: x moves by -b/2, y by -h/2 or -b/2
                                                    // depending on whether i has a z extent, and z by
                                                    // -h/2.
                                                    mw.x[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2;
                                                }
                                                else if (Math.Abs(mw.y[mw.S_i[j]] - mw.y[mw.S_j[j]]) > 0.0001)
                                                {
                                                    if (Math.Abs(mw.z[mw.S_i[i]] - mw.z[mw.S_j[i]]) > 0.0001) { mw.y[mw.S_j[j]] -= mw.h[mw.S_i[i]] / 2; }
                                                    else { mw.y[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                }
                                                else if (Math.Abs(mw.z[mw.S_i[j]] - mw.z[mw.S_j[j]]) > 0.0001)
                                                {
                                                    mw.z[mw.S_j[j]] -= mw.h[mw.S_i[i]] / 2;
                                                }


                                                // The links mirror the start case: a type 2 link
                                                // from the split node to j's moved end, a copy of
                                                // that end node, and a type 3 link from the original
                                                // end to the copy.
                                                mw.SprInc++;
                                                SprOrg++;
                                                mw.S_i[mw.SprInc] = mw.EleInc;
                                                mw.S_j[mw.SprInc] = mw.S_j[j];
                                                mw.p1[mw.SprInc] = 0;
                                                mw.p2[mw.SprInc] = 0;
                                                mw.ParmID[mw.SprInc] = mw.Side_ParmID[mw.S_j[j]];
                                                mw.typ[mw.SprInc] = 2;
                                                mw.EleInc++;
                                                mw.UnitID[mw.EleInc] = mw.UnitID[mw.S_j[j]];
                                                mw.x[mw.EleInc] = mw.x[mw.S_j[j]];
                                                mw.y[mw.EleInc] = mw.y[mw.S_j[j]];
                                                mw.z[mw.EleInc] = mw.z[mw.S_j[j]];
                                                mw.b[mw.EleInc] = mw.b[mw.S_j[j]];
                                                mw.h[mw.EleInc] = mw.h[mw.S_j[j]];
                                                mw.mg[mw.EleInc] = mw.mg[mw.S_j[j]];
                                                mw.SprInc++;
                                                SprOrg++;
                                                mw.S_i[mw.SprInc] = mw.S_j[j];
                                                mw.S_j[mw.SprInc] = mw.EleInc;
                                                mw.p1[mw.SprInc] = 0;
                                                // As before, p2 records the index of the type 2 link
                                                // made just above.
                                                mw.p2[mw.SprInc] = mw.SprInc - 1;
                                                mw.ParmID[mw.SprInc] = mw.Side_ParmID[mw.S_j[j]] + 100;
                                                mw.typ[mw.SprInc] = 3;
                                                // Like the start rebind, this must follow every read
                                                // of the original end node through S_j[j].
                                                mw.S_j[j] = mw.EleInc;
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
            // From here on SprOrg stays fixed through the second pass, because the appends below
            // raise only mw.SprInc.
            SprOrg = mw.SprInc;
            //原始成墙壳元的线单元数，松弛运算时，形成新墙壳元后，弥合缝隙，不再按新的单元处理
            
            for (i = 1; i < SprOrg + 1; i++)
            {
                // The second pass starts from members whose start was made by a split (p1 equal to
                // 1). It looks for members of another unit whose start or end sits at that same
                // point within 0.0001.
                if (mw.p1[i] == 1)
                {
                    if ((mw.typ[i] == 1 || mw.typ[i] == 10))
                    {
                        if (mw.p1[i] != 2)
                        {
                            // Scans every member up to the frozen bound. Both distances are
                            // measured from i's start node.
                            for (j = 1; j < SprOrg + 1; j++)
                            {
                                //p1[i]对寻找p1[i]节点不利，故与j互换，p1[i]节点只能为墙实元的即将生成的宿墙单元的插入边，p1[i]节点只能为实墙实元的即将生成的板墙单元的插入边，
                                double disi = Math.Sqrt((mw.x[mw.S_i[i]] - mw.x[mw.S_i[j]]) * (mw.x[mw.S_i[i]] - mw.x[mw.S_i[j]])
                                    + (mw.y[mw.S_i[i]] - mw.y[mw.S_i[j]]) * (mw.y[mw.S_i[i]] - mw.y[mw.S_i[j]])
                                    + (mw.z[mw.S_i[i]] - mw.z[mw.S_i[j]]) * (mw.z[mw.S_i[i]] - mw.z[mw.S_i[j]]));
                                // disi is the distance from i's start to j's start, and disj the
                                // distance from i's start to j's end; both are computed before j
                                // is changed in this iteration.
                                double disj = Math.Sqrt((mw.x[mw.S_i[i]] - mw.x[mw.S_j[j]]) * (mw.x[mw.S_i[i]] - mw.x[mw.S_j[j]])
                                    + (mw.y[mw.S_i[i]] - mw.y[mw.S_j[j]]) * (mw.y[mw.S_i[i]] - mw.y[mw.S_j[j]])
                                    + (mw.z[mw.S_i[i]] - mw.z[mw.S_j[j]]) * (mw.z[mw.S_i[i]] - mw.z[mw.S_j[j]]));
                                // A match needs a distance below 0.0001, j different from i, and
                                // different UnitIDs on the two nodes. Nodes of the same unit that
                                // touch are not linked here.
                                if (Math.Abs(disi) < 0.0001 && i != j && mw.UnitID[mw.S_i[i]] != mw.UnitID[mw.S_i[j]])
                                {
                                    if (mw.typ[j] == 1 || mw.typ[j] == 10)
                                    {
                                        if (mw.p1[j] != 2)
                                        {
                                            // If j's start was also made by a split, two split
                                            // points meet. Only the location is appended to the
                                            // er_ arrays, and no link is made.
                                            if (mw.p1[j] == 1)
                                            {
                                                mw.er_Inc++;
                                                mw.er_x[mw.er_Inc] = mw.x[mw.S_i[i]];
                                                mw.er_y[mw.er_Inc] = mw.y[mw.S_i[i]];
                                                mw.er_z[mw.er_Inc] = mw.z[mw.S_i[i]];
                                                // Moves on to the next j without testing disj.
                                                continue;
                                            }
                                            else
                                            {
                                                // Otherwise j's start is moved by half of b from i's
                                                // start node, as in the first pass. The exception is
                                                // a j that runs in both x and y, where only x moves.
                                                if (Math.Abs(mw.x[mw.S_j[j]] - mw.x[mw.S_i[j]]) > 0.0001 && Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    if (mw.x[mw.S_i[j]] > mw.x[mw.S_j[j]]) { mw.x[mw.S_i[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.x[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    if (mw.z[mw.S_i[j]] > mw.z[mw.S_j[j]]) { mw.z[mw.S_i[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.z[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    //j单元i节点沿两节点连线的水平投影方向偏移量
                                                }
                                                else if (Math.Abs(mw.y[mw.S_j[j]] - mw.y[mw.S_i[j]]) > 0.0001 && Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    if (mw.y[mw.S_i[j]] > mw.y[mw.S_j[j]]) { mw.y[mw.S_i[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.y[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    if (mw.z[mw.S_i[j]] > mw.z[mw.S_j[j]]) { mw.z[mw.S_i[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.z[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2; }
                                                }
                                                else if (Math.Abs(mw.x[mw.S_j[j]] - mw.x[mw.S_i[j]]) > 0.0001 && Math.Abs(mw.y[mw.S_j[j]] - mw.y[mw.S_i[j]]) > 0.0001)
                                                {
                                                    mw.x[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2;
                                                }
                                                else if (Math.Abs(mw.x[mw.S_j[j]] - mw.x[mw.S_i[j]]) > 0.0001)
                                                {
                                                    mw.x[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2;
                                                }
                                                else if (Math.Abs(mw.y[mw.S_j[j]] - mw.y[mw.S_i[j]]) > 0.0001)
                                                {
                                                    if (Math.Abs(mw.z[mw.S_i[i]] - mw.z[mw.S_j[i]]) > 0.0001) { mw.y[mw.S_i[j]] += mw.h[mw.S_i[i]] / 2; }
                                                    else { mw.y[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2; }
                                                }
                                                else if (Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    mw.z[mw.S_i[j]] += mw.h[mw.S_i[i]] / 2;
                                                }
                                                // No split node is made here. The type 2 link starts
                                                // at i's own start node, which already lies on the
                                                // joint, and runs to j's moved start.
                                                mw.SprInc++;
                                                mw.S_i[mw.SprInc] = mw.S_i[i];
                                                mw.S_j[mw.SprInc] = mw.S_i[j];
                                                mw.p1[mw.SprInc] = 0;
                                                mw.p2[mw.SprInc] = 0;
                                                mw.ParmID[mw.SprInc] = mw.Side_ParmID[mw.S_i[j]];
                                                mw.typ[mw.SprInc] = 2;
                                                // Adds a copy node and a type 3 link as in the first
                                                // pass, then j's start is rebound to the copy after
                                                // all reads of the original.
                                                mw.EleInc++;
                                                mw.UnitID[mw.EleInc] = mw.UnitID[mw.S_i[j]];
                                                mw.x[mw.EleInc] = mw.x[mw.S_i[j]];
                                                mw.y[mw.EleInc] = mw.y[mw.S_i[j]];
                                                mw.z[mw.EleInc] = mw.z[mw.S_i[j]];
                                                mw.b[mw.EleInc] = mw.b[mw.S_i[j]];
                                                mw.h[mw.EleInc] = mw.h[mw.S_i[j]];
                                                mw.mg[mw.EleInc] = mw.mg[mw.S_i[j]];
                                                mw.SprInc++;
                                                mw.S_i[mw.SprInc] = mw.S_i[j];
                                                mw.S_j[mw.SprInc] = mw.EleInc;
                                                mw.p1[mw.SprInc] = 0;
                                                mw.p2[mw.SprInc] = mw.SprInc - 1;
                                                mw.ParmID[mw.SprInc] = mw.Side_ParmID[mw.S_i[j]] + 100;
                                                mw.typ[mw.SprInc] = 3;
                                                mw.S_i[j] = mw.EleInc;
                                                // Skips the disj test, so in one scan a j that
                                                // matched at its start is not also checked at its
                                                // end.
                                                continue;
                                            }
                                        }
                                    }
                                }
                                // The same checks against j's end. Here the end flag p2[j] decides
                                // between logging an error point and linking.
                                if (Math.Abs(disj) < 0.0001 && i != j && mw.UnitID[mw.S_i[i]] != mw.UnitID[mw.S_j[j]])
                                {
                                    if (mw.typ[j] == 1 || mw.typ[j] == 10)
                                    {
                                        if (mw.p1[j] != 2)
                                        {
                                            // An end of j already flagged by a split meets i's
                                            // split start, so only the point is recorded.
                                            if (mw.p2[j] == 1)
                                            {
                                                mw.er_Inc++;
                                                mw.er_x[mw.er_Inc] = mw.x[mw.S_i[i]];
                                                mw.er_y[mw.er_Inc] = mw.y[mw.S_i[i]];
                                                mw.er_z[mw.er_Inc] = mw.z[mw.S_i[i]];
                                            }
                                            else
                                            {
                                                // End-node offsets follow the first pass: towards
                                                // j's start on axis pairs and a plain subtraction on
                                                // single axes.
                                                if (Math.Abs(mw.x[mw.S_j[j]] - mw.x[mw.S_i[j]]) > 0.0001 && Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    if (mw.x[mw.S_j[j]] > mw.x[mw.S_i[j]]) { mw.x[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.x[mw.S_j[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    if (mw.z[mw.S_j[j]] > mw.z[mw.S_i[j]]) { mw.z[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.z[mw.S_j[j]] += mw.b[mw.S_i[i]] / 2; }
                                                }
                                                else if (Math.Abs(mw.y[mw.S_j[j]] - mw.y[mw.S_i[j]]) > 0.0001 && Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    if (mw.y[mw.S_j[j]] > mw.y[mw.S_i[j]]) { mw.y[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.y[mw.S_j[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    if (mw.z[mw.S_j[j]] > mw.z[mw.S_i[j]]) { mw.z[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.z[mw.S_j[j]] += mw.b[mw.S_i[i]] / 2; }
                                                }
                                                else if (Math.Abs(mw.x[mw.S_j[j]] - mw.x[mw.S_i[j]]) > 0.0001)
                                                {
                                                    mw.x[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2;

                                                }
                                                else if (Math.Abs(mw.y[mw.S_j[j]] - mw.y[mw.S_i[j]]) > 0.0001)
                                                {
                                                    if (Math.Abs(mw.z[mw.S_i[i]] - mw.z[mw.S_j[i]]) > 0.0001) { mw.y[mw.S_j[j]] -= mw.h[mw.S_i[i]] / 2; }
                                                    else { mw.y[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                }
                                                else if (Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    mw.z[mw.S_j[j]] -= mw.h[mw.S_i[i]] / 2;
                                                }


                                                // A type 2 link from i's start node to j's moved
                                                // end, a copy of that end, a type 3 link to the
                                                // copy, and then j's end is rebound.
                                                mw.SprInc++;
                                                mw.S_i[mw.SprInc] = mw.S_i[i];
                                                mw.S_j[mw.SprInc] = mw.S_j[j];
                                                mw.p1[mw.SprInc] = 0;
                                                mw.p2[mw.SprInc] = 0;
                                                mw.ParmID[mw.SprInc] = mw.Side_ParmID[mw.S_j[j]];
                                                mw.typ[mw.SprInc] = 2;
                                                mw.EleInc++;
                                                mw.UnitID[mw.EleInc] = mw.UnitID[mw.S_j[j]];
                                                mw.x[mw.EleInc] = mw.x[mw.S_j[j]];
                                                mw.y[mw.EleInc] = mw.y[mw.S_j[j]];
                                                mw.z[mw.EleInc] = mw.z[mw.S_j[j]];
                                                mw.b[mw.EleInc] = mw.b[mw.S_j[j]];
                                                mw.h[mw.EleInc] = mw.h[mw.S_j[j]];
                                                mw.mg[mw.EleInc] = mw.mg[mw.S_j[j]];
                                                mw.SprInc++;
                                                mw.S_i[mw.SprInc] = mw.S_j[j];
                                                mw.S_j[mw.SprInc] = mw.EleInc;
                                                mw.p1[mw.SprInc] = 0;
                                                mw.p2[mw.SprInc] = mw.SprInc - 1;
                                                mw.ParmID[mw.SprInc] = mw.Side_ParmID[mw.S_j[j]] + 100;
                                                mw.typ[mw.SprInc] = 3;
                                                mw.S_j[j] = mw.EleInc;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The same search runs from i's end when p2[i] is 1, independently of the block
                // above. A member split at both ends goes through both blocks in one pass of i.
                if (mw.p2[i] == 1)
                {
                    if ((mw.typ[i] == 1 || mw.typ[i] == 10))
                    {
                        if (mw.p1[i] != 2)
                        {
                            for (j = 1; j < SprOrg + 1; j++)
                            {
                                //p1[i]对寻找p1[i]节点不利，故与j互换，p1[i]节点只能为墙实元的即将生成的宿墙单元的插入边，p1[i]节点只能为实墙实元的即将生成的板墙单元的插入边，
                                double disi = Math.Sqrt((mw.x[mw.S_j[i]] - mw.x[mw.S_i[j]]) * (mw.x[mw.S_j[i]] - mw.x[mw.S_i[j]])
                                    + (mw.y[mw.S_j[i]] - mw.y[mw.S_i[j]]) * (mw.y[mw.S_j[i]] - mw.y[mw.S_i[j]])
                                    + (mw.z[mw.S_j[i]] - mw.z[mw.S_i[j]]) * (mw.z[mw.S_j[i]] - mw.z[mw.S_i[j]]));
                                double disj = Math.Sqrt((mw.x[mw.S_j[i]] - mw.x[mw.S_j[j]]) * (mw.x[mw.S_j[i]] - mw.x[mw.S_j[j]])
                                    + (mw.y[mw.S_j[i]] - mw.y[mw.S_j[j]]) * (mw.y[mw.S_j[i]] - mw.y[mw.S_j[j]])
                                    + (mw.z[mw.S_j[i]] - mw.z[mw.S_j[j]]) * (mw.z[mw.S_j[i]] - mw.z[mw.S_j[j]]));
                                // A match again needs a distance below 0.0001, j different from i,
                                // and a different UnitID.
                                if (Math.Abs(disi) < 0.0001 && i != j && mw.UnitID[mw.S_j[i]] != mw.UnitID[mw.S_i[j]])
                                {
                                    if (mw.typ[j] == 1 || mw.typ[j] == 10)
                                    {
                                        if (mw.p1[j] != 2)
                                        {
                                            // Two split points meeting at i's end: only the point
                                            // is logged, and the loop goes to the next j.
                                            if (mw.p1[j] == 1)
                                            {
                                                mw.er_Inc++;
                                                mw.er_x[mw.er_Inc] = mw.x[mw.S_j[i]];
                                                mw.er_y[mw.er_Inc] = mw.y[mw.S_j[i]];
                                                mw.er_z[mw.er_Inc] = mw.z[mw.S_j[i]];
                                                continue;
                                            }
                                            else
                                            {
                                                // The two-axis offsets take b from i's start node,
                                                // while the single-axis offsets further down take b
                                                // and h from i's end node.
                                                if (Math.Abs(mw.x[mw.S_j[j]] - mw.x[mw.S_i[j]]) > 0.0001 && Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    if (mw.x[mw.S_i[j]] > mw.x[mw.S_j[j]]) { mw.x[mw.S_i[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.x[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    if (mw.z[mw.S_i[j]] > mw.z[mw.S_j[j]]) { mw.z[mw.S_i[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.z[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    //j单元i节点沿两节点连线的水平投影方向偏移量
                                                }
                                                else if (Math.Abs(mw.y[mw.S_j[j]] - mw.y[mw.S_i[j]]) > 0.0001 && Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    if (mw.y[mw.S_i[j]] > mw.y[mw.S_j[j]]) { mw.y[mw.S_i[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.y[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    if (mw.z[mw.S_i[j]] > mw.z[mw.S_j[j]]) { mw.z[mw.S_i[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.z[mw.S_i[j]] += mw.b[mw.S_i[i]] / 2; }
                                                }
                                                else if (Math.Abs(mw.x[mw.S_j[j]] - mw.x[mw.S_i[j]]) > 0.0001 && Math.Abs(mw.y[mw.S_j[j]] - mw.y[mw.S_i[j]]) > 0.0001)
                                                {
                                                    mw.x[mw.S_i[j]] += mw.b[mw.S_j[i]] / 2;
                                                }
                                                else if (Math.Abs(mw.x[mw.S_j[j]] - mw.x[mw.S_i[j]]) > 0.0001)
                                                {
                                                    mw.x[mw.S_i[j]] += mw.b[mw.S_j[i]] / 2;
                                                }
                                                else if (Math.Abs(mw.y[mw.S_j[j]] - mw.y[mw.S_i[j]]) > 0.0001)
                                                {
                                                    // Chooses between h/2 and b/2 by testing whether
                                                    // member i has a z extent between its start and end.
                                                    if (Math.Abs(mw.z[mw.S_i[i]] - mw.z[mw.S_j[i]]) > 0.0001) { mw.y[mw.S_i[j]] += mw.h[mw.S_j[i]] / 2; }
                                                    else { mw.y[mw.S_i[j]] += mw.b[mw.S_j[i]] / 2; }
                                                }
                                                else if (Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    mw.z[mw.S_i[j]] += mw.h[mw.S_j[i]] / 2;
                                                }
                                                // A type 2 link from i's end node to j's moved
                                                // start, followed by the copy node, the type 3 link
                                                // and the rebind of j's start.
                                                mw.SprInc++;
                                                mw.S_i[mw.SprInc] = mw.S_j[i];
                                                mw.S_j[mw.SprInc] = mw.S_i[j];
                                                mw.p1[mw.SprInc] = 0;
                                                mw.p2[mw.SprInc] = 0;
                                                mw.ParmID[mw.SprInc] = mw.Side_ParmID[mw.S_i[j]];
                                                mw.typ[mw.SprInc] = 2;
                                                mw.EleInc++;
                                                mw.UnitID[mw.EleInc] = mw.UnitID[mw.S_i[j]];
                                                mw.x[mw.EleInc] = mw.x[mw.S_i[j]];
                                                mw.y[mw.EleInc] = mw.y[mw.S_i[j]];
                                                mw.z[mw.EleInc] = mw.z[mw.S_i[j]];
                                                mw.b[mw.EleInc] = mw.b[mw.S_i[j]];
                                                mw.h[mw.EleInc] = mw.h[mw.S_i[j]];
                                                mw.mg[mw.EleInc] = mw.mg[mw.S_i[j]];
                                                mw.SprInc++;
                                                mw.S_i[mw.SprInc] = mw.S_i[j];
                                                mw.S_j[mw.SprInc] = mw.EleInc;
                                                mw.p1[mw.SprInc] = 0;
                                                mw.p2[mw.SprInc] = mw.SprInc - 1;
                                                mw.ParmID[mw.SprInc] = mw.Side_ParmID[mw.S_i[j]] + 100;
                                                mw.typ[mw.SprInc] = 3;
                                                mw.S_i[j] = mw.EleInc;
                                                // Skips the disj test for this j, as in the
                                                // start-node block.
                                                continue;
                                            }
                                        }
                                    }
                                }
                                // The end-of-j case from i's end, with the p2[j] flag choosing
                                // between an error point and a link.
                                if (Math.Abs(disj) < 0.0001 && i != j && mw.UnitID[mw.S_j[i]] != mw.UnitID[mw.S_j[j]])
                                {
                                    if (mw.typ[j] == 1 || mw.typ[j] == 10)
                                    {
                                        if (mw.p1[j] != 2)
                                        {
                                            if (mw.p2[j] == 1)
                                            {
                                                mw.er_Inc++;
                                                mw.er_x[mw.er_Inc] = mw.x[mw.S_j[i]];
                                                mw.er_y[mw.er_Inc] = mw.y[mw.S_j[i]];
                                                mw.er_z[mw.er_Inc] = mw.z[mw.S_j[i]];
                                            }
                                            else
                                            {
                                                if (Math.Abs(mw.x[mw.S_j[j]] - mw.x[mw.S_i[j]]) > 0.0001 && Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    if (mw.x[mw.S_j[j]] > mw.x[mw.S_i[j]]) { mw.x[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.x[mw.S_j[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    if (mw.z[mw.S_j[j]] > mw.z[mw.S_i[j]]) { mw.z[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.z[mw.S_j[j]] += mw.b[mw.S_i[i]] / 2; }
                                                }
                                                else if (Math.Abs(mw.y[mw.S_j[j]] - mw.y[mw.S_i[j]]) > 0.0001 && Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    if (mw.y[mw.S_j[j]] > mw.y[mw.S_i[j]]) { mw.y[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.y[mw.S_j[j]] += mw.b[mw.S_i[i]] / 2; }
                                                    if (mw.z[mw.S_j[j]] > mw.z[mw.S_i[j]]) { mw.z[mw.S_j[j]] -= mw.b[mw.S_i[i]] / 2; }
                                                    else { mw.z[mw.S_j[j]] += mw.b[mw.S_i[i]] / 2; }
                                                }
                                                else if (Math.Abs(mw.x[mw.S_j[j]] - mw.x[mw.S_i[j]]) > 0.0001)
                                                {
                                                    // Single-axis offsets here use b and h from i's end
                                                    // node and subtract, moving j's end in the negative
                                                    // direction.
                                                    mw.x[mw.S_j[j]] -= mw.b[mw.S_j[i]] / 2;

                                                }
                                                else if (Math.Abs(mw.y[mw.S_j[j]] - mw.y[mw.S_i[j]]) > 0.0001)
                                                {
                                                    if (Math.Abs(mw.z[mw.S_i[i]] - mw.z[mw.S_j[i]]) > 0.0001) { mw.y[mw.S_j[j]] -= mw.h[mw.S_j[i]] / 2; }
                                                    else { mw.y[mw.S_j[j]] -= mw.b[mw.S_j[i]] / 2; }
                                                }
                                                else if (Math.Abs(mw.z[mw.S_j[j]] - mw.z[mw.S_i[j]]) > 0.0001)
                                                {
                                                    mw.z[mw.S_j[j]] -= mw.h[mw.S_j[i]] / 2;
                                                }
                                                // A type 2 link from i's end node to j's moved end,
                                                // then the copy, the type 3 link and the rebind of
                                                // j's end.
                                                mw.SprInc++;
                                                mw.S_i[mw.SprInc] = mw.S_j[i];
                                                mw.S_j[mw.SprInc] = mw.S_j[j];
                                                mw.p1[mw.SprInc] = 0;
                                                mw.p2[mw.SprInc] = 0;
                                                mw.ParmID[mw.SprInc] = mw.Side_ParmID[mw.S_j[j]];
                                                mw.typ[mw.SprInc] = 2;
                                                mw.EleInc++;
                                                mw.UnitID[mw.EleInc] = mw.UnitID[mw.S_j[j]];
                                                mw.x[mw.EleInc] = mw.x[mw.S_j[j]];
                                                mw.y[mw.EleInc] = mw.y[mw.S_j[j]];
                                                mw.z[mw.EleInc] = mw.z[mw.S_j[j]];
                                                mw.b[mw.EleInc] = mw.b[mw.S_j[j]];
                                                mw.h[mw.EleInc] = mw.h[mw.S_j[j]];
                                                mw.mg[mw.EleInc] = mw.mg[mw.S_j[j]];
                                                mw.SprInc++;
                                                mw.S_i[mw.SprInc] = mw.S_j[j];
                                                mw.S_j[mw.SprInc] = mw.EleInc;
                                                mw.p1[mw.SprInc] = 0;
                                                mw.p2[mw.SprInc] = mw.SprInc - 1;
                                                mw.ParmID[mw.SprInc] = mw.Side_ParmID[mw.S_j[j]] + 100;
                                                mw.typ[mw.SprInc] = 3;
                                                mw.S_j[j] = mw.EleInc;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            // Stores the final counts after both passes so that code running later can read them.
            SprOrg = mw.SprInc;
            EleOrg = mw.EleInc;
            // mech collects the node indices of one unit at a time. It is sized by the final node
            // count and used from index 1.
            int[] mech = new int[mw.EleInc + 1];
            double mg1 = 0;
            // For each unit from 1 to unit_number, the mg of the last node found in that unit is
            // divided evenly among all of its nodes, including split and copy nodes added above.
            // Example: a unit with nodes 5, 9 and 12, where node 12 has mg 6.0, leaves each of the
            // three with 2.0.
            for (i = 1; i < unit_number + 1; i++)
            {
                // k counts the nodes found for this unit and also serves as the next slot in mech,
                // so it restarts at 0 for every unit.
                int k = 0;
                for (j = 1; j < mw.EleInc + 1; j++)
                {
                    if (mw.UnitID[j] == i)
                    {
                        // mg1 is overwritten on every match, so only the value of the
                        // highest-indexed node in the unit is used.
                        mg1 = mw.mg[j];
                        k++;
                        mech[k] = j;
                    }
                }
                // Runs only when k is at least 1, so the division never divides by zero. A unit
                // with no nodes leaves mg unchanged, and the leftover mg1 is not used.
                for (j = 1; j < k + 1; j++)
                {
                    mw.mg[mech[j]] = mg1 / k;
                }

            }





        }
    }
}

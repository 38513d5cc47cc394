/*
 * Handles a left mouse press on pictureBox1 in one of three views, picked by view_mode: plan (0),
 * frame in X-Z (1) and elevation in Y-Z (2). In make mode the press is snapped to grid lines,
 * half-module steps or floor levels and then either stored as a start point or used to append a
 * member. In select mode the handler searches the active element's arrays for the first member
 * under the cursor. Members live in parallel arrays per family (f_, w_, w2_, w3_, b_, s_, d_),
 * each with a 1-based counter and exist flags. Fields such as mouse_selected, last_sx and last_sy
 * carry a two-click member from one press to the next. Whatever selected_N ends up as is loaded
 * into dialog1, and the drawing is then redrawn and refocused.
 */
using System;
using System.Windows.Forms; 
using static Generic;

namespace wallstat1
{
    public partial class mw : Form
    {
        //*************************マウスでクリック************************
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // Handles a left click on the drawing. In make mode it snaps the cursor to grid,
            // module or floor positions and adds a member, with two clicks for two-point members.
            // Otherwise it selects the member under the cursor. Any selection is then loaded into
            // the properties dialog.
            Int32 i = 0;
            // i and j are shared by every snap and hit-test loop below. The snap loops never
            // break, so when they finish i is one past the bound of the last loop that ran. In
            // frame and elevation make mode, a first click copies that leftover i into msf. The
            // select loops reuse i as the member index and stop on the first hit.
            Int32 j = 0;
            // The snapped point of this press, in model units. In plan view the pair is (X, Y), in
            // frame view (X, Z) and in elevation (Y, Z). Each creation branch maps the pair onto
            // the array fields that fit its view. The pair stays 0.0 when nothing snaps, but it is
            // only read when mouse_sel is true.
            double last_sx_tmp = 0.0;
            // In frame and elevation views this second value holds a height. It is written to the
            // z fields, not the y fields.
            double last_sy_tmp = 0.0;
            // t1 and t2 are the snap tolerances in hundredths of a pixel, so 1500 means 15 px on
            // each axis. Each accepted candidate narrows them to its own distance, so a later
            // candidate wins only if it is at least as close. Ties go to the later candidate
            // because the tests use <=.
            double t1 = 1500.0;
            // A candidate has to be within the current t1 and the current t2 at the same time. The
            // two are narrowed separately, so a later candidate that is closer in X but farther in
            // Y than the one already held is rejected, even when it is closer overall.
            double t2 = 1500.0;
            // Set when any snap candidate was accepted. No member is created unless this is true.
            bool mouse_sel = false;
            // lastPos is written before the button test, so right and middle presses also record
            // where they happened.
            lastPos = e.Location;
            // view_move starts at 1 and is cleared below whenever the click snaps or starts a
            // member. An unsnapped click leaves it at 1.
            view_move = 1;
            // Only the left button reaches the editing code. Any other button leaves the arrays,
            // the selection, the dialog and the drawing unchanged, and leaves view_move at 1.
            if (e.Button == MouseButtons.Left)
            {
                //*****平面図
                if (view_mode == 0)
                {
                    // Plan view, make mode. Candidates are tried in a fixed order: grid
                    // intersections, then grid X line with module Y, then module X with grid Y,
                    // then pure module points. Changing the order changes which candidate wins a
                    // tie.
                    if (make)
                    {
                        // Cleared first so that a click which creates nothing also leaves no
                        // member selected.
                        selected_N = 0;
                        // base_select enables the grid-line candidates: grid intersections and the
                        // mixed grid/module points. When it is off, only the pure module candidate
                        // further down can snap. With module_select also off, no press snaps, so
                        // make mode creates nothing.
                        if (base_select)
                        {
                            // Grid line arrays are read from index 1 up to bx_N and by_N, so index
                            // 0 is not used as a grid line here. When bx_N or by_N is 0 these
                            // loops do nothing, and only the module candidates remain.
                            for (i = 1; i <= bx_N; i++)
                            {
                                // Every X line is paired with every Y line, so the number of
                                // intersection tests is bx_N times by_N for each press.
                                for (j = 1; j <= by_N; j++)
                                {
                                    // Screen offsets are multiplied by 100 and grid coordinates
                                    // are scaled by view_size*100 and cast to int, so both sides
                                    // are compared in hundredths of a pixel. Y is negated against
                                    // py0 because screen Y grows downward. Example: e.X=215,
                                    // px0=100, bx=1000, view_size=0.1 gives (215-100+5)*100=12000
                                    // against 10000. The difference of 2000 is over 1500, so this
                                    // column is not taken.
                                    if (Math.Abs((e.X - px0 + 5) * 100 - (int)(bx[i] * view_size * 100)) <= t1 && Math.Abs((-e.Y + py0 + 5) * 100 - (int)(by[j] * view_size * 100)) <= t2)
                                    {
                                        // The stored point is the grid line value itself, not the
                                        // cursor converted back to model units. A member end
                                        // placed here therefore lies exactly on the intersection,
                                        // whatever the zoom.
                                        last_sx_tmp = bx[i];
                                        last_sy_tmp = by[j];
                                        // t1 and t2 shrink to this intersection's own distances.
                                        // Later in the loop, a pair replaces it only if both of
                                        // its distances are no larger.
                                        t1 = Math.Abs((e.X - px0 + 5) * 100 - (int)(bx[i] * view_size * 100));
                                        t2 = Math.Abs((-e.Y + py0 + 5) * 100 - (int)(by[j] * view_size * 100));
                                        mouse_sel = true;
                                    }
                                }
                                // Snaps to grid line bx[i] in X and to a half-module step in Y.
                                // The step is (int)(module/2*view_size*100) hundredths of a pixel.
                                // The remainder measures only how far the cursor lies past the
                                // lower step, so this snaps down to the step below.
                                if (module_select && Math.Abs((e.X - px0 + 5) * 100 - (int)(bx[i] * view_size * 100)) <= t1 && (-e.Y + py0 + 10) * 100 % (int)(module / 2 * view_size * 100) <= t2)
                                {
                                    // X comes straight from grid line bx[i], so only the Y
                                    // coordinate is rounded to the half-module step.
                                    last_sx_tmp = bx[i];
                                    // Integer division gives the half-module index, and the index
                                    // times module/2 gives the model coordinate. Example:
                                    // module=910, view_size=0.1 gives a step of 4550. An offset of
                                    // 90 px gives (90+10)*100=10000, so the index is 2, the
                                    // remainder is 900 (within 1500), and Y = 2*455 = 910.
                                    last_sy_tmp = (-e.Y + py0 + 10) * 100 / (int)(module / 2 * view_size * 100) * module / 2;
                                    // The X distance stays two-sided, as in the intersection test,
                                    // while the Y value recorded in t2 below is one-sided.
                                    t1 = Math.Abs((e.X - px0 + 5) * 100 - (int)(bx[i] * view_size * 100));
                                    // t2 becomes the remainder from line 48, so later candidates
                                    // are measured against the same one-sided distance.
                                    t2 = (-e.Y + py0 + 10) * 100 % (int)(module / 2 * view_size * 100);
                                    mouse_sel = true;
                                }
                            }
                            // Mirror of line 48: module step in X, grid line by[i] in Y.
                            if (module_select)
                            {
                                // i is reused here for the by indices, so its value from the bx
                                // loop above is discarded.
                                for (i = 1; i <= by_N; i++)
                                {
                                    // The module tests add 10 px to the cursor offset before
                                    // dividing, while the grid-line tests add 5 px, so the two
                                    // kinds of target are measured from slightly different
                                    // origins. Example: with px0=100 and e.X=190 the module
                                    // dividend is (190-100+10)*100=10000, and the grid-line offset
                                    // would be (190-100+5)*100=9500.
                                    if ((e.X - px0 + 10) * 100 % (int)(module / 2 * view_size * 100) <= t1 && Math.Abs((-e.Y + py0 + 5) * 100 - (int)(by[i] * view_size * 100)) <= t2)
                                    {
                                        // The half-module index times module/2 gives a model X
                                        // that is always a multiple of module/2. Example:
                                        // module=910 and view_size=0.1 give a step of 4550. A
                                        // dividend of 10000 gives index 2, so X = 2*910/2 = 910.
                                        last_sx_tmp = (e.X - px0 + 10) * 100 / (int)(module / 2 * view_size * 100) * module / 2;
                                        last_sy_tmp = by[i];
                                        // t1 becomes the one-sided remainder. The pure module
                                        // candidate tried next is therefore compared against a
                                        // remainder, not against a two-sided grid distance.
                                        t1 = (e.X - px0 + 10) * 100 % (int)(module / 2 * view_size * 100);
                                        t2 = Math.Abs((-e.Y + py0 + 5) * 100 - (int)(by[i] * view_size * 100));
                                        // Y is kept exactly on grid line by[i], and t2 is narrowed
                                        // to the distance from it.
                                        mouse_sel = true;
                                    }
                                }
                            }
                        }
                        // Pure module-grid point on both axes. It is tried even when base_select
                        // is off, and it is the only snap source in that case. The step must be at
                        // least one hundredth of a pixel, otherwise the integer % and / divide by
                        // zero.
                        if (module_select)
                        {
                            // Both axes use the remainder test here. The candidate wins whenever
                            // the cursor lies past a half-module step on both axes by no more than
                            // the current t1 and t2. When the cursor is left of or below the
                            // origin the dividend is negative, the remainder is zero or negative,
                            // and that axis passes the test.
                            if ((e.X - px0 + 10) * 100 % (int)(module / 2 * view_size * 100) <= t1 && (-e.Y + py0 + 10) * 100 % (int)(module / 2 * view_size * 100) <= t2)
                            {
                                // Both coordinates become multiples of module/2. Example:
                                // module=910, view_size=0.1, and offsets of 90 px and 45 px give
                                // dividends 10000 and 5500. Those give indexes 2 and 1, so the
                                // point is (910, 455), with remainders 900 and 950, both within
                                // 1500.
                                last_sx_tmp = (e.X - px0 + 10) * 100 / (int)(module / 2 * view_size * 100) * module / 2;
                                last_sy_tmp = (-e.Y + py0 + 10) * 100 / (int)(module / 2 * view_size * 100) * module / 2;
                                t1 = (e.X - px0 + 10) * 100 % (int)(module / 2 * view_size * 100);
                                t2 = (-e.Y + py0 + 10) * 100 % (int)(module / 2 * view_size * 100);
                                mouse_sel = true;
                            }
                        }
                        // From here last_sx_tmp/last_sy_tmp hold the snapped model point for this
                        // click.
                        if (mouse_sel)
                        {
                            // A snapped click does not leave view_move set.
                            view_move = 0;
                            // element is the active tool. Each case either stores this press as a
                            // start point, or builds a record from the stored start and this point
                            // and appends it to that tool's arrays.
                            switch (element)
                            {
                                // A column needs one click only. It runs from the current floor
                                // level up to the next level.
                                case elem.column:
                                    // Below the top level, the column top is simply
                                    // w_floor[view_floor + 1].
                                    if (view_floor < floor_number)
                                    {
                                        // New members are appended at index f_Inc after
                                        // incrementing, so member slots are 1-based and index 0 is
                                        // never used for a member.
                                        f_Inc++;
                                        // Setting exist to true makes the slot visible to the
                                        // select loops and to the dialog code, which both skip
                                        // slots whose flag is false.
                                        f_exist[f_Inc] = true;
                                        // f_ele 2 marks this record as a column; beams created in
                                        // plan view get 1.
                                        f_ele[f_Inc] = 2;
                                        // Both ends share the snapped X and Y, so the column is
                                        // vertical at the clicked plan point.
                                        f_x1[f_Inc] = last_sx_tmp;
                                        f_y1[f_Inc] = last_sy_tmp;
                                        // The base sits on the current level and the top on the
                                        // next one. Example: levels 0 and 2800 with view_floor 0
                                        // give a column from 0 to 2800.
                                        f_z1[f_Inc] = w_floor[view_floor];
                                        f_x2[f_Inc] = last_sx_tmp;
                                        f_y2[f_Inc] = last_sy_tmp;
                                        f_z2[f_Inc] = w_floor[view_floor + 1];
                                        // Section size and the three ParmIDs are copied from the
                                        // last_c_* column defaults. The end-condition codes f_e1
                                        // and f_e2 are not written here.
                                        f_b[f_Inc] = last_c_b;
                                        f_h[f_Inc] = last_c_h;
                                        f_ParmID[f_Inc] = last_c_ParmID;
                                        f_SParmID1[f_Inc] = last_c_SParmID1;
                                        f_SParmID2[f_Inc] = last_c_SParmID2;
                                        // Pointing selected_N at the new slot makes the dialog
                                        // code after the view branches load this column.
                                        selected_N = f_Inc;
                                    }
                                    else if (view_floor == floor_number)
                                    {
                                        // On the top level no slot is taken and selected_N stays
                                        // 0, so the dialog is not refreshed. The press still
                                        // counts as snapped, so view_move stays 0.
                                        MessageBox.Show("RF階に柱を追加できません");
                                    }
                                    else
                                    {
                                        // view_floor beyond floor_number: the loop scans the
                                        // levels for the first one higher than the current one and
                                        // uses it as the column top.
                                        for (i = 0; i <= floor_number; i++)
                                        {
                                            // Example: w_floor = {0, 2800, 5600} with
                                            // w_floor[view_floor] equal to 2800 stops at i=2 and
                                            // gives a top of 5600. If no entry up to floor_number
                                            // is higher, the loop ends with i = floor_number + 1,
                                            // and that index is read for the top.
                                            if (w_floor[i] > w_floor[view_floor]) break;
                                        }
                                        // Apart from the top height chosen by the scan, this
                                        // record is built the same way as in the branch below the
                                        // top level.
                                        f_Inc++;
                                        f_exist[f_Inc] = true;
                                        f_ele[f_Inc] = 2;
                                        f_x1[f_Inc] = last_sx_tmp;
                                        f_y1[f_Inc] = last_sy_tmp;
                                        f_z1[f_Inc] = w_floor[view_floor];
                                        f_x2[f_Inc] = last_sx_tmp;
                                        f_y2[f_Inc] = last_sy_tmp;
                                        f_z2[f_Inc] = w_floor[i];
                                        f_b[f_Inc] = last_c_b;
                                        f_h[f_Inc] = last_c_h;
                                        f_ParmID[f_Inc] = last_c_ParmID;
                                        f_SParmID1[f_Inc] = last_c_SParmID1;
                                        f_SParmID2[f_Inc] = last_c_SParmID2;
                                        selected_N = f_Inc;
                                    }
                                    break;
                                // Two-click members: the first click stores the start point and
                                // sets mouse_selected. The second click builds the member from the
                                // stored start to the current point and clears mouse_selected.
                                case elem.beam:
                                    // A second click reads the start from last_sx and last_sy,
                                    // which only first-click branches write. The beam therefore
                                    // runs from that stored point to this press.
                                    if (mouse_selected)
                                    {
                                        // The slot is claimed before the length test so the test
                                        // can read the stored ends. If the beam is rejected, the
                                        // slot is handed back further down.
                                        f_Inc++;
                                        f_exist[f_Inc] = true;
                                        f_ele[f_Inc] = 1;
                                        f_x1[f_Inc] = last_sx;
                                        f_y1[f_Inc] = last_sy;
                                        // Both ends get the current level's height, so the beam is
                                        // horizontal at that level. f_ele is fixed at 1 here
                                        // without any end comparison.
                                        f_z1[f_Inc] = w_floor[view_floor];
                                        f_x2[f_Inc] = last_sx_tmp;
                                        f_y2[f_Inc] = last_sy_tmp;
                                        f_z2[f_Inc] = w_floor[view_floor];
                                        // A squared plan length of 0.0001 or less, meaning both
                                        // clicks landed on the same point, is rolled back. exist
                                        // is cleared and the counter is decremented, so the slot
                                        // is reused next time and mouse_selected stays set for
                                        // another end click.
                                        if ((f_x1[f_Inc] - f_x2[f_Inc]) * (f_x1[f_Inc] - f_x2[f_Inc]) + (f_y1[f_Inc] - f_y2[f_Inc]) * (f_y1[f_Inc] - f_y2[f_Inc]) > 0.0001)
                                        {
                                            // Beams on the lowest level (view_floor 0) take the
                                            // last_s_* section defaults; beams on upper levels
                                            // take last_f_*. The SParmIDs come from last_f_* on
                                            // every level.
                                            if (view_floor == 0)
                                            {
                                                f_ParmID[f_Inc] = last_s_ParmID;
                                                f_b[f_Inc] = last_s_b;
                                                f_h[f_Inc] = last_s_h;
                                            }
                                            else
                                            {
                                                f_ParmID[f_Inc] = last_f_ParmID;
                                                f_b[f_Inc] = last_f_b;
                                                f_h[f_Inc] = last_f_h;
                                            }
                                            f_SParmID1[f_Inc] = last_f_SParmID1;
                                            f_SParmID2[f_Inc] = last_f_SParmID2;
                                            // selected_N and mouse_selected change only when the
                                            // beam is kept. A rejected end click leaves the
                                            // selection at the 0 set earlier in this handler.
                                            selected_N = f_Inc;
                                            mouse_selected = false;
                                        }
                                        else
                                        {
                                            f_exist[f_Inc] = false;
                                            f_Inc--;
                                        }
                                    }
                                    else
                                    {
                                        // First click only records the start. last_x/last_y keep
                                        // the screen point and last_sx/last_sy keep the snapped
                                        // model point.
                                        mouse_selected = true;
                                        // last_x and last_y are plain screen pixels. This handler
                                        // stores them but never reads them back.
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        view_move = 0;
                                    }
                                    break;
                                // A wall is drawn in plan from two clicks and always gets the full
                                // storey height from the current level to the next level.
                                case elem.wall:
                                    if (mouse_selected)
                                    {
                                        // The wall slot is claimed before the level test so the
                                        // top-level branch can release it again.
                                        w_Inc++;
                                        w_exist[w_Inc] = true;
                                        w_x1[w_Inc] = last_sx;
                                        w_y1[w_Inc] = last_sy;
                                        // The base is on the current level. The top is picked by
                                        // the same three level cases as for columns: the next
                                        // level, a refusal on the top level, or an upward scan
                                        // beyond it.
                                        w_z1[w_Inc] = w_floor[view_floor];
                                        w_x2[w_Inc] = last_sx_tmp;
                                        w_y2[w_Inc] = last_sy_tmp;
                                        if (view_floor < floor_number) w_z2[w_Inc] = w_floor[view_floor + 1];
                                        else if (view_floor == floor_number)
                                        {
                                            // Rolled back at once. The break leaves the case, so
                                            // mouse_selected stays set and the next click is
                                            // treated as another end point.
                                            MessageBox.Show("RF階に壁を追加できません");
                                            w_exist[w_Inc] = false;
                                            w_Inc--;
                                            break;
                                        }
                                        else
                                        {
                                            // This is the same upward scan as for columns, used
                                            // when view_floor is beyond floor_number.
                                            for (i = 0; i <= floor_number; i++)
                                            {
                                                if (w_floor[i] > w_floor[view_floor]) break;
                                            }
                                            w_z2[w_Inc] = w_floor[i];
                                        }
                                        // Same zero-length rollback as for beams, tested on plan
                                        // length only.
                                        if ((w_x1[w_Inc] - w_x2[w_Inc]) * (w_x1[w_Inc] - w_x2[w_Inc]) + (w_y1[w_Inc] - w_y2[w_Inc]) * (w_y1[w_Inc] - w_y2[w_Inc]) > 0.0001)
                                        {
                                            // A wall only gets a ParmID from the defaults. w_diag
                                            // and w_zm are not written for walls, unlike floors,
                                            // which share the same arrays.
                                            w_ParmID[w_Inc] = last_w_ParmID;
                                            selected_N = w_Inc;
                                            mouse_selected = false;
                                        }
                                        else
                                        {
                                            w_exist[w_Inc] = false;
                                            w_Inc--;
                                        }
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        view_move = 0;
                                    }
                                    break;
                                // A floor is stored as two opposite corners at one level. w_diag 0
                                // and w_zm 0 make it a flat panel; the dialog below only shows a
                                // direction when w_diag > 1.
                                case elem.floor:
                                    if (mouse_selected)
                                    {
                                        // Floors share the w_* arrays and w_Inc with walls. They
                                        // are told apart by height: a floor has z1 equal to z2,
                                        // while a wall rises, and the select loops use exactly
                                        // that test.
                                        w_Inc++;
                                        w_exist[w_Inc] = true;
                                        w_x1[w_Inc] = last_sx;
                                        w_y1[w_Inc] = last_sy;
                                        w_z1[w_Inc] = w_floor[view_floor];
                                        w_x2[w_Inc] = last_sx_tmp;
                                        w_y2[w_Inc] = last_sy_tmp;
                                        w_z2[w_Inc] = w_floor[view_floor];
                                        w_diag[w_Inc] = 0;
                                        w_zm[w_Inc] = 0.0;
                                        // Unlike line members, both the X extent and the Y extent
                                        // must be non-zero. A floor whose corners share an X or a
                                        // Y is discarded, so every floor kept here has a real
                                        // rectangle.
                                        if ((w_x1[w_Inc] - w_x2[w_Inc]) * (w_x1[w_Inc] - w_x2[w_Inc]) > 0.0001 && (w_y1[w_Inc] - w_y2[w_Inc]) * (w_y1[w_Inc] - w_y2[w_Inc]) > 0.0001)
                                        {
                                            // Floors take last_fl_ParmID, not the wall default,
                                            // even though they sit in the wall arrays.
                                            w_ParmID[w_Inc] = last_fl_ParmID;
                                            selected_N = w_Inc;
                                            mouse_selected = false;
                                        }
                                        else
                                        {
                                            w_exist[w_Inc] = false;
                                            w_Inc--;
                                        }
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        view_move = 0;
                                    }
                                    break;
                                // floor2 records share the w2_* arrays and the w2_Inc counter with
                                // wall2. Which kind a record is has to be known from elsewhere.
                                case elem.floor2:
                                    if (mouse_selected)
                                    {
                                        // Slots here come from the same counter as wall2, so
                                        // floor2 and wall2 records are interleaved in the order
                                        // they were made.
                                        w2_Inc++;
                                        w2_exist[w2_Inc] = true;
                                        w2_x1[w2_Inc] = last_sx;
                                        w2_y1[w2_Inc] = last_sy;
                                        w2_z1[w2_Inc] = w_floor[view_floor];
                                        w2_x2[w2_Inc] = last_sx_tmp;
                                        w2_y2[w2_Inc] = last_sy_tmp;
                                        w2_z2[w2_Inc] = w_floor[view_floor];
                                        w2_diag[w2_Inc] = 0;
                                        w2_zm[w2_Inc] = 0.0;
                                        // This is the same two-axis test as for floors. A squared
                                        // difference above 0.0001 means each extent must be more
                                        // than 0.01 model units. Example: corners differing by
                                        // 0.005 in Y are discarded even with a long X extent.
                                        if ((w2_x1[w2_Inc] - w2_x2[w2_Inc]) * (w2_x1[w2_Inc] - w2_x2[w2_Inc]) > 0.0001 && (w2_y1[w2_Inc] - w2_y2[w2_Inc]) * (w2_y1[w2_Inc] - w2_y2[w2_Inc]) > 0.0001)
                                        {
                                            // floor2 takes last_fl2_ParmID, which is kept apart
                                            // from the wall2 default stored in the same arrays.
                                            w2_ParmID[w2_Inc] = last_fl2_ParmID;
                                            selected_N = w2_Inc;
                                            mouse_selected = false;
                                        }
                                        else
                                        {
                                            w2_exist[w2_Inc] = false;
                                            w2_Inc--;
                                        }
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        view_move = 0;
                                    }
                                    break;
                                // Braces, posts and dampers always end at w_floor[view_floor + 1].
                                // The top-level check used by walls is not applied to them.
                                case elem.brace:
                                    if (mouse_selected)
                                    {
                                        // A brace stores the first plan point at the current level
                                        // and the second at the next level. A brace drawn in plan
                                        // therefore rises diagonally through the storey along the
                                        // clicked line.
                                        b_Inc++;
                                        b_exist[b_Inc] = true;
                                        b_x1[b_Inc] = last_sx;
                                        b_y1[b_Inc] = last_sy;
                                        b_z1[b_Inc] = w_floor[view_floor];
                                        b_x2[b_Inc] = last_sx_tmp;
                                        b_y2[b_Inc] = last_sy_tmp;
                                        b_z2[b_Inc] = w_floor[view_floor + 1];
                                        if ((b_x1[b_Inc] - b_x2[b_Inc]) * (b_x1[b_Inc] - b_x2[b_Inc]) + (b_y1[b_Inc] - b_y2[b_Inc]) * (b_y1[b_Inc] - b_y2[b_Inc]) > 0.0001)
                                        {
                                            // Only the ParmID is taken from the defaults. Unlike
                                            // beams, no size fields are written for braces.
                                            b_ParmID[b_Inc] = last_b_ParmID;
                                            selected_N = b_Inc;
                                            mouse_selected = false;
                                        }
                                        else
                                        {
                                            b_exist[b_Inc] = false;
                                            b_Inc--;
                                        }
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        view_move = 0;
                                    }
                                    break;
                                // wall2 keeps the wall rules, with its own top-level message, on
                                // the w2_* arrays and w2_Inc, using last_w2_ParmID.
                                case elem.wall2:
                                    if (mouse_selected)
                                    {
                                        w2_Inc++;
                                        w2_exist[w2_Inc] = true;
                                        w2_x1[w2_Inc] = last_sx;
                                        w2_y1[w2_Inc] = last_sy;
                                        w2_z1[w2_Inc] = w_floor[view_floor];
                                        w2_x2[w2_Inc] = last_sx_tmp;
                                        w2_y2[w2_Inc] = last_sy_tmp;
                                        // The top height uses the same three level cases as for
                                        // walls.
                                        if (view_floor < floor_number) w2_z2[w2_Inc] = w_floor[view_floor + 1];
                                        else if (view_floor == floor_number)
                                        {
                                            MessageBox.Show("RF階に壁2を追加できません");
                                            w2_exist[w2_Inc] = false;
                                            w2_Inc--;
                                            break;
                                        }
                                        else
                                        {
                                            for (i = 0; i <= floor_number; i++)
                                            {
                                                if (w_floor[i] > w_floor[view_floor]) break;
                                            }
                                            w2_z2[w2_Inc] = w_floor[i];
                                        }
                                        if ((w2_x1[w2_Inc] - w2_x2[w2_Inc]) * (w2_x1[w2_Inc] - w2_x2[w2_Inc]) + (w2_y1[w2_Inc] - w2_y2[w2_Inc]) * (w2_y1[w2_Inc] - w2_y2[w2_Inc]) > 0.0001)
                                        {
                                            w2_ParmID[w2_Inc] = last_w2_ParmID;
                                            selected_N = w2_Inc;
                                            mouse_selected = false;
                                        }
                                        else
                                        {
                                            w2_exist[w2_Inc] = false;
                                            w2_Inc--;
                                        }
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        view_move = 0;
                                    }
                                    break;
                                // A post is kept even when both clicks coincide. No length test is
                                // done for posts.
                                case elem.post:
                                    if (mouse_selected)
                                    {
                                        // Posts get no ParmID, and no rollback is done, so every
                                        // second click adds a post record even when both points
                                        // are the same.
                                        s_Inc++;
                                        s_exist[s_Inc] = true;
                                        s_x1[s_Inc] = last_sx;
                                        s_y1[s_Inc] = last_sy;
                                        s_z1[s_Inc] = w_floor[view_floor];
                                        s_x2[s_Inc] = last_sx_tmp;
                                        s_y2[s_Inc] = last_sy_tmp;
                                        // A post also rises from the current level to the next,
                                        // like a brace, with the stored point at the bottom and
                                        // this press at the top.
                                        s_z2[s_Inc] = w_floor[view_floor + 1];
                                        selected_N = s_Inc;
                                        mouse_selected = false;
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        view_move = 0;
                                    }
                                    break;
                                // Same two-click pattern; the d_* arrays hold dampers.
                                case elem.damper:
                                    if (mouse_selected)
                                    {
                                        // Dampers use the same diagonal layout as braces, on the
                                        // d_* arrays with last_d_ParmID.
                                        d_Inc++;
                                        d_exist[d_Inc] = true;
                                        d_x1[d_Inc] = last_sx;
                                        d_y1[d_Inc] = last_sy;
                                        d_z1[d_Inc] = w_floor[view_floor];
                                        d_x2[d_Inc] = last_sx_tmp;
                                        d_y2[d_Inc] = last_sy_tmp;
                                        d_z2[d_Inc] = w_floor[view_floor + 1];
                                        // The rollback looks at the plan length only. Both points
                                        // on the same spot give 0, which is not above 0.0001, so
                                        // the slot is handed back and mouse_selected stays set.
                                        if ((d_x1[d_Inc] - d_x2[d_Inc]) * (d_x1[d_Inc] - d_x2[d_Inc]) + (d_y1[d_Inc] - d_y2[d_Inc]) * (d_y1[d_Inc] - d_y2[d_Inc]) > 0.0001)
                                        {
                                            d_ParmID[d_Inc] = last_d_ParmID;
                                            selected_N = d_Inc;
                                            mouse_selected = false;
                                        }
                                        else
                                        {
                                            d_exist[d_Inc] = false;
                                            d_Inc--;
                                        }
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        view_move = 0;
                                    }
                                    break;
                                // wall3 follows the wall rules on its own w3_* arrays.
                                case elem.wall3:
                                    if (mouse_selected)
                                    {
                                        // wall3 takes the same three level cases and the same
                                        // plan-length rollback as walls, using last_w3_ParmID.
                                        w3_Inc++;
                                        w3_exist[w3_Inc] = true;
                                        w3_x1[w3_Inc] = last_sx;
                                        w3_y1[w3_Inc] = last_sy;
                                        w3_z1[w3_Inc] = w_floor[view_floor];
                                        w3_x2[w3_Inc] = last_sx_tmp;
                                        w3_y2[w3_Inc] = last_sy_tmp;
                                        if (view_floor < floor_number) w3_z2[w3_Inc] = w_floor[view_floor + 1];
                                        else if (view_floor == floor_number)
                                        {
                                            MessageBox.Show("RF階に壁3を追加できません");
                                            w3_exist[w3_Inc] = false;
                                            w3_Inc--;
                                            break;
                                        }
                                        else
                                        {
                                            for (i = 0; i <= floor_number; i++)
                                            {
                                                if (w_floor[i] > w_floor[view_floor]) break;
                                            }
                                            w3_z2[w3_Inc] = w_floor[i];
                                        }
                                        if ((w3_x1[w3_Inc] - w3_x2[w3_Inc]) * (w3_x1[w3_Inc] - w3_x2[w3_Inc]) + (w3_y1[w3_Inc] - w3_y2[w3_Inc]) * (w3_y1[w3_Inc] - w3_y2[w3_Inc]) > 0.0001)
                                        {
                                            w3_ParmID[w3_Inc] = last_w3_ParmID;
                                            selected_N = w3_Inc;
                                            mouse_selected = false;
                                        }
                                        else
                                        {
                                            w3_exist[w3_Inc] = false;
                                            w3_Inc--;
                                        }
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        view_move = 0;
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Plan view, select mode. Each branch scans slots 1..count, skips deleted
                        // slots (exist false), and stops at the first hit. The member with the
                        // lowest index wins when hits overlap.
                        selected_N = 0;
                        // element picks which array family is scanned. Each record is first
                        // filtered by its z values so that only members of the current storey
                        // remain, and is then hit-tested against the press in screen pixels.
                        switch (element)
                        {
                            case elem.column: //柱(選択)
                                // Beams sit in the same f_* arrays as columns. The storey test
                                // below drops them, because a beam has z1 equal to z2.
                                for (i = 1; i <= f_Inc; i++)
                                {
                                    if (f_exist[i])
                                    {
                                        // Columns are hit-tested as a point with a 20 px box
                                        // around (x1, y1).
                                        if (Math.Abs(e.X - px0 - (int)(f_x1[i] * view_size)) < 20 && Math.Abs(e.Y - py0 + (int)(f_y1[i] * view_size)) < 20)
                                        {
                                            // Only columns that start at this level and rise more
                                            // than 0.1 above it, in either end order, belong to
                                            // the current storey. A column ending at this level
                                            // from below is not matched.
                                            if (f_z1[i] == w_floor[view_floor] && f_z2[i] > w_floor[view_floor] + 0.1 ||
                                                f_z2[i] == w_floor[view_floor] && f_z1[i] > w_floor[view_floor] + 0.1)
                                            {
                                                // The first matching column ends the scan, so
                                                // selected_N holds the lowest matching index.
                                                selected_N = i;
                                                break;
                                            }
                                        }
                                    }
                                }
                                break;
                            case elem.beam: //横架材(選択)
                                // Columns sit in the same arrays. The level test below keeps only
                                // horizontal records at this level, which leaves columns out.
                                for (i = 1; i <= f_Inc; i++)
                                {
                                    if (f_exist[i])
                                    {
                                        // Only horizontal members lying at exactly this level are
                                        // candidates.
                                        if (f_z1[i] == f_z2[i] && f_z1[i] == w_floor[view_floor])
                                        {
                                            // Members parallel to X are hit within a 20 px band in
                                            // Y and strictly between the end X positions in either
                                            // order. The end pixels themselves do not hit.
                                            if (f_y1[i] == f_y2[i])
                                            {
                                                // Example: f_y1=1820, view_size=0.1 and py0=400 put
                                                // the beam at screen Y 218. The band then accepts
                                                // e.Y from 199 to 237, and e.X must lie strictly
                                                // between the two end pixels.
                                                if (Math.Abs(e.Y - py0 + (int)(f_y1[i] * view_size)) < 20 && (e.X > px0 + (int)(f_x1[i] * view_size) && e.X < px0 + (int)(f_x2[i] * view_size) || e.X > px0 + (int)(f_x2[i] * view_size) && e.X < px0 + (int)(f_x1[i] * view_size)))
                                                {
                                                    selected_N = i;
                                                    break;
                                                }
                                            }
                                            else if (f_x1[i] == f_x2[i])
                                            {
                                                // Screen Y for a model Y is py0 minus y*view_size,
                                                // so larger Y is higher on screen. The 20 px band is
                                                // taken in screen X around x1, and e.Y must fall
                                                // strictly between the two end heights.
                                                if (Math.Abs(e.X - px0 - (int)(f_x1[i] * view_size)) < 20 && (e.Y > py0 - (int)(f_y1[i] * view_size) && e.Y < py0 - (int)(f_y2[i] * view_size) || e.Y > py0 - (int)(f_y2[i] * view_size) && e.Y < py0 - (int)(f_y1[i] * view_size)))
                                                {
                                                    selected_N = i;
                                                    break;
                                                }
                                            }
                                            else if (e.X > px0 + (int)(f_x1[i] * view_size) && e.X < px0 + (int)(f_x2[i] * view_size) && e.Y > py0 - (int)(f_y1[i] * view_size) && e.Y < py0 - (int)(f_y2[i] * view_size) ||
                                                e.X > px0 + (int)(f_x2[i] * view_size) && e.X < px0 + (int)(f_x1[i] * view_size) && e.Y > py0 - (int)(f_y2[i] * view_size) && e.Y < py0 - (int)(f_y1[i] * view_size) ||
                                                e.X > px0 + (int)(f_x2[i] * view_size) && e.X < px0 + (int)(f_x1[i] * view_size) && e.Y > py0 - (int)(f_y1[i] * view_size) && e.Y < py0 - (int)(f_y2[i] * view_size) ||
                                                e.X > px0 + (int)(f_x1[i] * view_size) && e.X < px0 + (int)(f_x2[i] * view_size) && e.Y > py0 - (int)(f_y2[i] * view_size) && e.Y < py0 - (int)(f_y1[i] * view_size))
                                            {
                                                // A sloped beam is hit anywhere strictly inside the
                                                // screen rectangle spanned by its ends. The four
                                                // clauses cover the four orders of the ends, so a
                                                // press far from the line itself still selects it if
                                                // it lies inside that rectangle.
                                                selected_N = i;
                                                break;
                                            }
                                        }
                                    }
                                }
                                break;
                            case elem.wall: //壁(選択)
                                // Walls are searched in the w_* arrays, which also hold floors.
                                // The storey test that follows drops floors, because their ends
                                // are at the same height.
                                for (i = 1; i <= w_Inc; i++)
                                {
                                    // A wall belongs to this storey if one end is at this level
                                    // and the other is more than 0.1 above it.
                                    if (w_exist[i] && (w_z1[i] == w_floor[view_floor] && w_z2[i] > w_floor[view_floor] + 0.1 || w_z2[i] == w_floor[view_floor] && w_z1[i] > w_floor[view_floor] + 0.1))
                                    {
                                        // The three tests are chained with else. A wall parallel
                                        // to X that misses its band falls through to the rectangle
                                        // test, whose Y range is empty when y1 equals y2, so it
                                        // cannot be hit there.
                                        if (w_y1[i] == w_y2[i] && Math.Abs(e.Y - py0 + (int)(w_y1[i] * view_size)) < 20 && (e.X > px0 + (int)(w_x1[i] * view_size) && e.X < px0 + (int)(w_x2[i] * view_size) || e.X > px0 + (int)(w_x2[i] * view_size) && e.X < px0 + (int)(w_x1[i] * view_size)))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                        else if (w_x1[i] == w_x2[i] && Math.Abs(e.X - px0 - (int)(w_x1[i] * view_size)) < 20 && (e.Y > py0 - (int)(w_y1[i] * view_size) && e.Y < py0 - (int)(w_y2[i] * view_size) || e.Y > py0 - (int)(w_y2[i] * view_size) && e.Y < py0 - (int)(w_y1[i] * view_size)))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                        else if (e.X > px0 + (int)(w_x1[i] * view_size) && e.X < px0 + (int)(w_x2[i] * view_size) && e.Y > py0 - (int)(w_y1[i] * view_size) && e.Y < py0 - (int)(w_y2[i] * view_size) ||
                                            e.X > px0 + (int)(w_x2[i] * view_size) && e.X < px0 + (int)(w_x1[i] * view_size) && e.Y > py0 - (int)(w_y2[i] * view_size) && e.Y < py0 - (int)(w_y1[i] * view_size) ||
                                            e.X > px0 + (int)(w_x2[i] * view_size) && e.X < px0 + (int)(w_x1[i] * view_size) && e.Y > py0 - (int)(w_y1[i] * view_size) && e.Y < py0 - (int)(w_y2[i] * view_size) ||
                                            e.X > px0 + (int)(w_x1[i] * view_size) && e.X < px0 + (int)(w_x2[i] * view_size) && e.Y > py0 - (int)(w_y2[i] * view_size) && e.Y < py0 - (int)(w_y1[i] * view_size))
                                        {
                                            // A sloped wall in plan is hit anywhere inside its
                                            // screen bounding rectangle, as for sloped beams.
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.floor: //床(選択)
                                // Floors are searched in the same w_* arrays as walls. Walls fail
                                // the flat test below, because their ends differ in z.
                                for (i = 1; i <= w_Inc; i++)
                                {
                                    // Floors are matched only when both corners lie at this level.
                                    // The hit region is the rectangle between the corners, with
                                    // the same four-order test as diagonal members.
                                    if (w_exist[i] && w_z1[i] == w_floor[view_floor] && w_z1[i] == w_z2[i])
                                    {
                                        // Example: corners (0,0) and (1820,910) with
                                        // view_size=0.1, px0=100 and py0=400 span screen X 100 to
                                        // 282 and screen Y 309 to 400. A press at (200,350) falls
                                        // inside and matches through the fourth clause.
                                        if (e.X > px0 + (int)(w_x1[i] * view_size) && e.X < px0 + (int)(w_x2[i] * view_size) && e.Y > py0 - (int)(w_y1[i] * view_size) && e.Y < py0 - (int)(w_y2[i] * view_size) ||
                                            e.X > px0 + (int)(w_x2[i] * view_size) && e.X < px0 + (int)(w_x1[i] * view_size) && e.Y > py0 - (int)(w_y2[i] * view_size) && e.Y < py0 - (int)(w_y1[i] * view_size) ||
                                            e.X > px0 + (int)(w_x2[i] * view_size) && e.X < px0 + (int)(w_x1[i] * view_size) && e.Y > py0 - (int)(w_y1[i] * view_size) && e.Y < py0 - (int)(w_y2[i] * view_size) ||
                                            e.X > px0 + (int)(w_x1[i] * view_size) && e.X < px0 + (int)(w_x2[i] * view_size) && e.Y > py0 - (int)(w_y2[i] * view_size) && e.Y < py0 - (int)(w_y1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.floor2: //床2(選択)
                                for (i = 1; i <= w2_Inc; i++)
                                {
                                    // Only w2 records lying flat at this level match. wall2
                                    // records, whose ends differ in z, are never picked by the
                                    // floor2 tool.
                                    if (w2_exist[i] && w2_z1[i] == w_floor[view_floor] && w2_z1[i] == w2_z2[i])
                                    {
                                        if (e.X > px0 + (int)(w2_x1[i] * view_size) && e.X < px0 + (int)(w2_x2[i] * view_size) && e.Y > py0 - (int)(w2_y1[i] * view_size) && e.Y < py0 - (int)(w2_y2[i] * view_size) ||
                                            e.X > px0 + (int)(w2_x2[i] * view_size) && e.X < px0 + (int)(w2_x1[i] * view_size) && e.Y > py0 - (int)(w2_y2[i] * view_size) && e.Y < py0 - (int)(w2_y1[i] * view_size) ||
                                            e.X > px0 + (int)(w2_x2[i] * view_size) && e.X < px0 + (int)(w2_x1[i] * view_size) && e.Y > py0 - (int)(w2_y1[i] * view_size) && e.Y < py0 - (int)(w2_y2[i] * view_size) ||
                                            e.X > px0 + (int)(w2_x1[i] * view_size) && e.X < px0 + (int)(w2_x2[i] * view_size) && e.Y > py0 - (int)(w2_y2[i] * view_size) && e.Y < py0 - (int)(w2_y1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.brace: //筋かい(選択)
                                // Only braces that run exactly from this level to the next are
                                // candidates. A brace made in another view with other end heights
                                // is not found here.
                                for (i = 1; i <= b_Inc; i++)
                                {
                                    // Braces must run from exactly this level to exactly the next
                                    // level.
                                    if (b_exist[i] && b_z1[i] == w_floor[view_floor] && b_z2[i] == w_floor[view_floor + 1])
                                    {
                                        // Braces parallel to a plan axis use an offset band. The
                                        // rectangle test handles any other direction.
                                        if (b_y1[i] == b_y2[i])
                                        {
                                            // The band is centred 25 px below the brace line on
                                            // screen (e.Y - 25), and for Y-parallel braces 25 px
                                            // to its left (e.X + 25). The damper tests use the
                                            // opposite offsets, so a brace and a damper on the
                                            // same grid line are picked on different sides.
                                            if (Math.Abs(e.Y - 25 - py0 + (int)(b_y1[i] * view_size)) < 20 && (e.X > px0 + (int)(b_x1[i] * view_size) && e.X < px0 + (int)(b_x2[i] * view_size) || e.X > px0 + (int)(b_x2[i] * view_size) && e.X < px0 + (int)(b_x1[i] * view_size)))
                                            {
                                                selected_N = i;
                                                break;
                                            }
                                        }
                                        else if (b_x1[i] == b_x2[i])
                                        {
                                            if (Math.Abs(e.X + 25 - px0 - (int)(b_x1[i] * view_size)) < 20 && (e.Y > py0 - (int)(b_y1[i] * view_size) && e.Y < py0 - (int)(b_y2[i] * view_size) || e.Y > py0 - (int)(b_y2[i] * view_size) && e.Y < py0 - (int)(b_y1[i] * view_size)))
                                            {
                                                selected_N = i;
                                                break;
                                            }
                                        }
                                        else if (e.X > px0 + (int)(b_x1[i] * view_size) && e.X < px0 + (int)(b_x2[i] * view_size) && e.Y > py0 - (int)(b_y1[i] * view_size) && e.Y < py0 - (int)(b_y2[i] * view_size) ||
                                            e.X > px0 + (int)(b_x2[i] * view_size) && e.X < px0 + (int)(b_x1[i] * view_size) && e.Y > py0 - (int)(b_y2[i] * view_size) && e.Y < py0 - (int)(b_y1[i] * view_size) ||
                                            e.X > px0 + (int)(b_x2[i] * view_size) && e.X < px0 + (int)(b_x1[i] * view_size) && e.Y > py0 - (int)(b_y1[i] * view_size) && e.Y < py0 - (int)(b_y2[i] * view_size) ||
                                            e.X > px0 + (int)(b_x1[i] * view_size) && e.X < px0 + (int)(b_x2[i] * view_size) && e.Y > py0 - (int)(b_y2[i] * view_size) && e.Y < py0 - (int)(b_y1[i] * view_size))
                                        {
                                            // Braces that are not parallel to an axis use the
                                            // plain bounding-rectangle test, without the 25 px
                                            // offset.
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.wall2: //壁2(選択)
                                for (i = 1; i <= w2_Inc; i++)
                                {
                                    // The storey test keeps only records that rise from this
                                    // level. Flat floor2 records in the same arrays are skipped,
                                    // so the wall2 tool never selects them.
                                    if (w2_exist[i] && (w2_z1[i] == w_floor[view_floor] && w2_z2[i] > w_floor[view_floor] + 0.1 || w2_z2[i] == w_floor[view_floor] && w2_z1[i] > w_floor[view_floor] + 0.1))
                                    {
                                        if (w2_y1[i] == w2_y2[i] && Math.Abs(e.Y - py0 + (int)(w2_y1[i] * view_size)) < 20 && (e.X > px0 + (int)(w2_x1[i] * view_size) && e.X < px0 + (int)(w2_x2[i] * view_size) || e.X > px0 + (int)(w2_x2[i] * view_size) && e.X < px0 + (int)(w2_x1[i] * view_size)))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                        else if (w2_x1[i] == w2_x2[i] && Math.Abs(e.X - px0 - (int)(w2_x1[i] * view_size)) < 20 && (e.Y > py0 - (int)(w2_y1[i] * view_size) && e.Y < py0 - (int)(w2_y2[i] * view_size) || e.Y > py0 - (int)(w2_y2[i] * view_size) && e.Y < py0 - (int)(w2_y1[i] * view_size)))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                        else if (e.X > px0 + (int)(w2_x1[i] * view_size) && e.X < px0 + (int)(w2_x2[i] * view_size) && e.Y > py0 - (int)(w2_y1[i] * view_size) && e.Y < py0 - (int)(w2_y2[i] * view_size) ||
                                            e.X > px0 + (int)(w2_x2[i] * view_size) && e.X < px0 + (int)(w2_x1[i] * view_size) && e.Y > py0 - (int)(w2_y2[i] * view_size) && e.Y < py0 - (int)(w2_y1[i] * view_size) ||
                                            e.X > px0 + (int)(w2_x2[i] * view_size) && e.X < px0 + (int)(w2_x1[i] * view_size) && e.Y > py0 - (int)(w2_y1[i] * view_size) && e.Y < py0 - (int)(w2_y2[i] * view_size) ||
                                            e.X > px0 + (int)(w2_x1[i] * view_size) && e.X < px0 + (int)(w2_x2[i] * view_size) && e.Y > py0 - (int)(w2_y2[i] * view_size) && e.Y < py0 - (int)(w2_y1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.post: //間柱(選択)
                                for (i = 1; i <= s_Inc; i++)
                                {
                                    // Posts use the same storey and band rules as beams, with no
                                    // offset.
                                    if (s_exist[i] && s_z1[i] == w_floor[view_floor] && s_z2[i] == w_floor[view_floor + 1])
                                    {
                                        // Posts use the same band widths as beams, but with the
                                        // level test of braces.
                                        if (s_y1[i] == s_y2[i])
                                        {
                                            if (Math.Abs(e.Y - py0 + (int)(s_y1[i] * view_size)) < 20 && (e.X > px0 + (int)(s_x1[i] * view_size) && e.X < px0 + (int)(s_x2[i] * view_size) || e.X > px0 + (int)(s_x2[i] * view_size) && e.X < px0 + (int)(s_x1[i] * view_size)))
                                            {
                                                selected_N = i;
                                                break;
                                            }
                                        }
                                        else if (s_x1[i] == s_x2[i])
                                        {
                                            if (Math.Abs(e.X - px0 - (int)(s_x1[i] * view_size)) < 20 && (e.Y > py0 - (int)(s_y1[i] * view_size) && e.Y < py0 - (int)(s_y2[i] * view_size) || e.Y > py0 - (int)(s_y2[i] * view_size) && e.Y < py0 - (int)(s_y1[i] * view_size)))
                                            {
                                                selected_N = i;
                                                break;
                                            }
                                        }
                                        else if (e.X > px0 + (int)(s_x1[i] * view_size) && e.X < px0 + (int)(s_x2[i] * view_size) && e.Y > py0 - (int)(s_y1[i] * view_size) && e.Y < py0 - (int)(s_y2[i] * view_size) ||
                                            e.X > px0 + (int)(s_x2[i] * view_size) && e.X < px0 + (int)(s_x1[i] * view_size) && e.Y > py0 - (int)(s_y2[i] * view_size) && e.Y < py0 - (int)(s_y1[i] * view_size) ||
                                            e.X > px0 + (int)(s_x2[i] * view_size) && e.X < px0 + (int)(s_x1[i] * view_size) && e.Y > py0 - (int)(s_y1[i] * view_size) && e.Y < py0 - (int)(s_y2[i] * view_size) ||
                                            e.X > px0 + (int)(s_x1[i] * view_size) && e.X < px0 + (int)(s_x2[i] * view_size) && e.Y > py0 - (int)(s_y2[i] * view_size) && e.Y < py0 - (int)(s_y1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.damper: //制振ダンパー(選択)
                                // Dampers must run exactly from this level to the next level, like
                                // braces.
                                for (i = 1; i <= d_Inc; i++)
                                {
                                    if (d_exist[i] && d_z1[i] == w_floor[view_floor] && d_z2[i] == w_floor[view_floor + 1])
                                    {
                                        if (d_y1[i] == d_y2[i])
                                        {
                                            // Damper bands are offset 25 px opposite to the brace
                                            // offset; see line 610.
                                            if (Math.Abs(e.Y + 25 - py0 + (int)(d_y1[i] * view_size)) < 20 && (e.X > px0 + (int)(d_x1[i] * view_size) && e.X < px0 + (int)(d_x2[i] * view_size) || e.X > px0 + (int)(d_x2[i] * view_size) && e.X < px0 + (int)(d_x1[i] * view_size)))
                                            {
                                                selected_N = i;
                                                break;
                                            }
                                        }
                                        else if (d_x1[i] == d_x2[i])
                                        {
                                            // For dampers parallel to Y the band is centred 25 px
                                            // to the right of the line (e.X - 25), the opposite
                                            // side from braces.
                                            if (Math.Abs(e.X - 25 - px0 - (int)(d_x1[i] * view_size)) < 20 && (e.Y > py0 - (int)(d_y1[i] * view_size) && e.Y < py0 - (int)(d_y2[i] * view_size) || e.Y > py0 - (int)(d_y2[i] * view_size) && e.Y < py0 - (int)(d_y1[i] * view_size)))
                                            {
                                                selected_N = i;
                                                break;
                                            }
                                        }
                                        else if (e.X > px0 + (int)(d_x1[i] * view_size) && e.X < px0 + (int)(d_x2[i] * view_size) && e.Y > py0 - (int)(d_y1[i] * view_size) && e.Y < py0 - (int)(d_y2[i] * view_size) ||
                                            e.X > px0 + (int)(d_x2[i] * view_size) && e.X < px0 + (int)(d_x1[i] * view_size) && e.Y > py0 - (int)(d_y2[i] * view_size) && e.Y < py0 - (int)(d_y1[i] * view_size) ||
                                            e.X > px0 + (int)(d_x2[i] * view_size) && e.X < px0 + (int)(d_x1[i] * view_size) && e.Y > py0 - (int)(d_y1[i] * view_size) && e.Y < py0 - (int)(d_y2[i] * view_size) ||
                                            e.X > px0 + (int)(d_x1[i] * view_size) && e.X < px0 + (int)(d_x2[i] * view_size) && e.Y > py0 - (int)(d_y2[i] * view_size) && e.Y < py0 - (int)(d_y1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.wall3: //壁3(選択)
                                for (i = 1; i <= w3_Inc; i++)
                                {
                                    // wall3 uses the same storey test and the same three-step hit
                                    // test as walls, on its own w3_* arrays.
                                    if (w3_exist[i] && (w3_z1[i] == w_floor[view_floor] && w3_z2[i] > w_floor[view_floor] + 0.1 || w3_z2[i] == w_floor[view_floor] && w3_z1[i] > w_floor[view_floor] + 0.1))
                                    {
                                        if (w3_y1[i] == w3_y2[i] && Math.Abs(e.Y - py0 + (int)(w3_y1[i] * view_size)) < 20 && (e.X > px0 + (int)(w3_x1[i] * view_size) && e.X < px0 + (int)(w3_x2[i] * view_size) || e.X > px0 + (int)(w3_x2[i] * view_size) && e.X < px0 + (int)(w3_x1[i] * view_size)))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                        else if (w3_x1[i] == w3_x2[i] && Math.Abs(e.X - px0 - (int)(w3_x1[i] * view_size)) < 20 && (e.Y > py0 - (int)(w3_y1[i] * view_size) && e.Y < py0 - (int)(w3_y2[i] * view_size) || e.Y > py0 - (int)(w3_y2[i] * view_size) && e.Y < py0 - (int)(w3_y1[i] * view_size)))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                        else if (e.X > px0 + (int)(w3_x1[i] * view_size) && e.X < px0 + (int)(w3_x2[i] * view_size) && e.Y > py0 - (int)(w3_y1[i] * view_size) && e.Y < py0 - (int)(w3_y2[i] * view_size) ||
                                            e.X > px0 + (int)(w3_x2[i] * view_size) && e.X < px0 + (int)(w3_x1[i] * view_size) && e.Y > py0 - (int)(w3_y2[i] * view_size) && e.Y < py0 - (int)(w3_y1[i] * view_size) ||
                                            e.X > px0 + (int)(w3_x2[i] * view_size) && e.X < px0 + (int)(w3_x1[i] * view_size) && e.Y > py0 - (int)(w3_y1[i] * view_size) && e.Y < py0 - (int)(w3_y2[i] * view_size) ||
                                            e.X > px0 + (int)(w3_x1[i] * view_size) && e.X < px0 + (int)(w3_x2[i] * view_size) && e.Y > py0 - (int)(w3_y2[i] * view_size) && e.Y < py0 - (int)(w3_y1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
                //*****軸組図
                else if (view_mode == 1)
                {
                    // Frame (X-Z) view, make mode. The screen horizontal is model X, the screen
                    // vertical is model Z, and Y is fixed at view_y. The snap order matches plan
                    // view, except that floor levels are also snap targets in Z.
                    if (make)
                    {
                        // The grid targets in this view pair bx lines with bz lines. Z is measured
                        // from screen Y as in plan view, so moving up on screen means larger Z.
                        if (base_select) //基準線上に拘束
                        {
                            for (i = 1; i <= bx_N; i++)
                            {
                                // bz is read from index 1 to bz_N, the same 1-based layout as bx
                                // and by.
                                for (j = 1; j <= bz_N; j++)
                                {
                                    // Example: view_size=0.1, py0=500 and bz[j]=2800 give 28000. A
                                    // cursor at e.Y=225 gives (-225+500+5)*100=28000, a distance
                                    // of 0, so Z=2800 snaps exactly.
                                    if (Math.Abs((e.X - px0 + 5) * 100 - (int)(bx[i] * view_size * 100)) <= t1 && Math.Abs((-e.Y + py0 + 5) * 100 - (int)(bz[j] * view_size * 100)) <= t2)
                                    {
                                        last_sx_tmp = bx[i];
                                        last_sy_tmp = bz[j];
                                        t1 = Math.Abs((e.X - px0 + 5) * 100 - (int)(bx[i] * view_size * 100));
                                        t2 = Math.Abs((-e.Y + py0 + 5) * 100 - (int)(bz[j] * view_size * 100));
                                        mouse_sel = true;
                                    }
                                }
                                // This loop sits inside the bx loop, so every grid X line is
                                // paired with every floor level from index 0 to floor_number.
                                if (module_select)
                                {
                                    // Floor levels are used as Z snap targets together with the
                                    // grid Z lines. The index starts at 0 so the lowest level
                                    // counts.
                                    for (j = 0; j <= floor_number; j++) // 通り芯のみ選択可能
                                    {
                                        // The floor-level test adds 10 px to the offset, like the
                                        // module tests, while the bz test adds 5 px. Example:
                                        // view_size=0.1, py0=500 and w_floor[j]=2800 with e.Y=215
                                        // give 29500 against 28000. The distance of 1500 still
                                        // passes at the starting tolerance.
                                        if (Math.Abs((e.X - px0 + 5) * 100 - (int)(bx[i] * view_size * 100)) <= t1 && Math.Abs((-e.Y + py0 + 10) * 100 - (int)(w_floor[j] * view_size * 100)) <= t2)
                                        {
                                            last_sx_tmp = bx[i];
                                            last_sy_tmp = w_floor[j];
                                            t1 = Math.Abs((e.X - px0 + 5) * 100 - (int)(bx[i] * view_size * 100));
                                            t2 = Math.Abs((-e.Y + py0 + 10) * 100 - (int)(w_floor[j] * view_size * 100));
                                            mouse_sel = true;
                                        }
                                    }
                                }
                            }
                            // A module step in X is paired here with bz grid Z lines. This is the
                            // frame-view counterpart of the mixed module/grid candidate in plan
                            // view.
                            if (module_select)
                            {
                                for (i = 1; i <= bz_N; i++)
                                {
                                    // The X side uses the one-sided module remainder and the Z
                                    // side a two-sided distance to bz[i]. A press is accepted only
                                    // when both are within the current tolerances.
                                    if ((e.X - px0 + 10) * 100 % (int)(module / 2 * view_size * 100) <= t1 && Math.Abs((-e.Y + py0 + 5) * 100 - (int)(bz[i] * view_size * 100)) <= t2)
                                    {
                                        last_sx_tmp = (e.X - px0 + 10) * 100 / (int)(module / 2 * view_size * 100) * module / 2;
                                        last_sy_tmp = bz[i];
                                        t1 = (e.X - px0 + 10) * 100 % (int)(module / 2 * view_size * 100);
                                        t2 = Math.Abs((-e.Y + py0 + 5) * 100 - (int)(bz[i] * view_size * 100));
                                        mouse_sel = true;
                                    }
                                }
                            }
                        }
                        // Module X with floor levels is tried whether or not base_select is on.
                        // With base_select off these are the only targets in this view, because no
                        // pure module step in Z is tried here.
                        if (module_select)
                        {
                            for (i = 0; i <= floor_number; i++)
                            {
                                // Module step in X combined with an exact floor level in Z.
                                if ((e.X - px0 + 10) * 100 % (int)(module / 2 * view_size * 100) <= t1 && Math.Abs((-e.Y + py0 + 10) * 100 - (int)(w_floor[i] * view_size * 100)) <= t2)
                                {
                                    // X is rounded down to a half-module step, while Z is set
                                    // exactly to w_floor[i].
                                    last_sx_tmp = (e.X - px0 + 10) * 100 / (int)(module / 2 * view_size * 100) * module / 2;
                                    last_sy_tmp = w_floor[i];
                                    t1 = (e.X - px0 + 10) * 100 % (int)(module / 2 * view_size * 100);
                                    // t2 here is a module remainder, not the distance to
                                    // w_floor[i]. A following floor level is then compared against
                                    // that value.
                                    t2 = (-e.Y + py0 + 10) * 100 % (int)(module / 2 * view_size * 100);
                                    mouse_sel = true;
                                }
                            }
                        }
                        // In frame and elevation views, selected_N is cleared after snapping, just
                        // before creation.
                        selected_N = 0;
                        // Without a snap no member is made and selected_N stays 0. view_move is
                        // never cleared in this view, so it stays 1 after any press here.
                        if (mouse_sel)
                        {
                            switch (element)
                            {
                                // The column and beam tools build the same kind of f_* record in
                                // this view. Whether it counts as a column or a beam depends on
                                // the clicked Z values, not on the tool.
                                case elem.column:
                                case elem.beam: //柱・横架材
                                    if (mouse_selected)
                                    {
                                        // The slot is claimed first so the length test can read
                                        // the stored ends. A rejected member gives it back below.
                                        f_Inc++;
                                        f_exist[f_Inc] = true;
                                        f_x1[f_Inc] = last_sx;
                                        // last_sy holds a height in this view, so it goes into z1
                                        // here, whereas plan view writes it into y1.
                                        f_z1[f_Inc] = last_sy;
                                        // Both ends take the frame's view_y, so the member lies in
                                        // the viewed frame and matches the frame select test,
                                        // which compares y1 and y2 with view_y.
                                        f_y1[f_Inc] = view_y;
                                        f_x2[f_Inc] = last_sx_tmp;
                                        f_z2[f_Inc] = last_sy_tmp;
                                        f_y2[f_Inc] = view_y;
                                        // f_ele is set from the Z comparison: 1 (beam) when both
                                        // ends share a Z, otherwise 2 (column), as in plan view.
                                        // The section defaults below are chosen by the selected
                                        // tool instead.
                                        if (f_z1[f_Inc] == f_z2[f_Inc]) f_ele[f_Inc] = 1; else f_ele[f_Inc] = 2;
                                        // The zero-length test uses the X-Z length, since Y is the
                                        // same for both ends.
                                        if ((f_x1[f_Inc] - f_x2[f_Inc]) * (f_x1[f_Inc] - f_x2[f_Inc]) + (f_z1[f_Inc] - f_z2[f_Inc]) * (f_z1[f_Inc] - f_z2[f_Inc]) > 0.0001)
                                        {
                                            // Example: with the beam tool, ends at Z 0 and 2800
                                            // give f_ele 2 but take the last_f_* section and
                                            // ParmIDs.
                                            if (element == elem.column)
                                            {
                                                f_b[f_Inc] = last_c_b;
                                                f_h[f_Inc] = last_c_h;
                                                f_ParmID[f_Inc] = last_c_ParmID;
                                                f_SParmID1[f_Inc] = last_c_SParmID1;
                                                f_SParmID2[f_Inc] = last_c_SParmID2;
                                            }
                                            else
                                            {
                                                f_b[f_Inc] = last_f_b;
                                                f_h[f_Inc] = last_f_h;
                                                f_ParmID[f_Inc] = last_f_ParmID;
                                                f_SParmID1[f_Inc] = last_f_SParmID1;
                                                f_SParmID2[f_Inc] = last_f_SParmID2;
                                            }
                                            // The new member is selected only when it passes the
                                            // length test. A rejected one leaves selected_N at 0.
                                            selected_N = f_Inc;
                                            mouse_selected = false;
                                        }
                                        else
                                        {
                                            f_exist[f_Inc] = false;
                                            f_Inc--;
                                        }
                                    }
                                    else
                                    {
                                        // The first click stores only the snapped X and Z. No f_*
                                        // record exists until the second click.
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        // msf receives the loop counter left by the last snap loop
                                        // that ran. Its value depends on which snap loops
                                        // executed.
                                        msf = i;
                                    }
                                    break;
                                case elem.wall:
                                    if (mouse_selected)
                                    {
                                        // Walls here are written straight from the two clicks. The
                                        // clicked Z values become z1 and z2 with no link to the
                                        // storey levels, and the ParmID and selected_N are set
                                        // before the height check.
                                        w_Inc++;
                                        w_exist[w_Inc] = true;
                                        w_x1[w_Inc] = last_sx;
                                        w_z1[w_Inc] = last_sy;
                                        w_y1[w_Inc] = view_y;
                                        w_x2[w_Inc] = last_sx_tmp;
                                        w_z2[w_Inc] = last_sy_tmp;
                                        w_y2[w_Inc] = view_y;
                                        // The wall default ParmID is assigned before the height
                                        // test, so it is written even into a slot that is then
                                        // dropped.
                                        w_ParmID[w_Inc] = last_w_ParmID;
                                        selected_N = w_Inc;
                                        // A wall with no height (|dz| < 0.001) is dropped by
                                        // decrementing w_Inc and clearing the selection. Unlike
                                        // plan view, mouse_selected is cleared anyway, so the next
                                        // click starts a new wall.
                                        if (Math.Abs(w_z1[w_Inc] - w_z2[w_Inc]) < 0.001)
                                        {
                                            // Only w_Inc and selected_N are reset. The values
                                            // written into the dropped slot, including its exist
                                            // flag, stay until the next wall written to that index
                                            // replaces them.
                                            w_Inc--;
                                            selected_N = 0;
                                        }
                                        // mouse_selected is cleared even when the wall is dropped,
                                        // so the next press starts a new wall instead of retrying
                                        // the end point.
                                        mouse_selected = false;
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        msf = i;
                                    }
                                    break;
                                case elem.brace:
                                    if (mouse_selected)
                                    {
                                        // Braces in this view keep both clicked Z values, so they
                                        // can span any height between snap targets, unlike braces
                                        // drawn in plan.
                                        b_Inc++;
                                        b_exist[b_Inc] = true;
                                        b_x1[b_Inc] = last_sx;
                                        b_z1[b_Inc] = last_sy;
                                        b_y1[b_Inc] = view_y;
                                        b_x2[b_Inc] = last_sx_tmp;
                                        b_z2[b_Inc] = last_sy_tmp;
                                        b_y2[b_Inc] = view_y;
                                        // The ParmID comes from last_b_ParmID, the same default
                                        // used for braces made in plan view.
                                        b_ParmID[b_Inc] = last_b_ParmID;
                                        selected_N = b_Inc;
                                        mouse_selected = false;
                                        // Braces, wall2, dampers and wall3 in this view follow the
                                        // same rule: a member with no height is discarded after
                                        // creation.
                                        if (Math.Abs(b_z1[b_Inc] - b_z2[b_Inc]) < 0.001)
                                        {
                                            b_Inc--;
                                            selected_N = 0;
                                        }
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        msf = i;
                                    }
                                    break;
                                case elem.wall2:
                                    if (mouse_selected)
                                    {
                                        // wall2 in this view follows the wall pattern on the w2_*
                                        // arrays. The height check is the only test, so a wall2
                                        // with no horizontal extent but some height is kept.
                                        w2_Inc++;
                                        w2_exist[w2_Inc] = true;
                                        w2_x1[w2_Inc] = last_sx;
                                        w2_z1[w2_Inc] = last_sy;
                                        w2_y1[w2_Inc] = view_y;
                                        w2_x2[w2_Inc] = last_sx_tmp;
                                        w2_z2[w2_Inc] = last_sy_tmp;
                                        w2_y2[w2_Inc] = view_y;
                                        w2_ParmID[w2_Inc] = last_w2_ParmID;
                                        selected_N = w2_Inc;
                                        mouse_selected = false;
                                        if (Math.Abs(w2_z1[w2_Inc] - w2_z2[w2_Inc]) < 0.001)
                                        {
                                            w2_Inc--;
                                            selected_N = 0;
                                        }
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        msf = i;
                                    }
                                    break;
                                // Posts are kept whatever their extent, as in plan view.
                                case elem.post:
                                    if (mouse_selected)
                                    {
                                        // As in plan view, posts get no ParmID and no rollback.
                                        // Both clicked Z values are stored unchanged.
                                        s_Inc++;
                                        s_exist[s_Inc] = true;
                                        s_x1[s_Inc] = last_sx;
                                        s_z1[s_Inc] = last_sy;
                                        s_y1[s_Inc] = view_y;
                                        s_x2[s_Inc] = last_sx_tmp;
                                        s_z2[s_Inc] = last_sy_tmp;
                                        s_y2[s_Inc] = view_y;
                                        selected_N = s_Inc;
                                        mouse_selected = false;
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        msf = i;
                                    }
                                    break;
                                case elem.damper:
                                    if (mouse_selected)
                                    {
                                        // Dampers here keep the clicked Z values as their end
                                        // heights and are dropped only when those are within 0.001
                                        // of each other.
                                        d_Inc++;
                                        d_exist[d_Inc] = true;
                                        d_x1[d_Inc] = last_sx;
                                        d_z1[d_Inc] = last_sy;
                                        d_y1[d_Inc] = view_y;
                                        d_x2[d_Inc] = last_sx_tmp;
                                        d_z2[d_Inc] = last_sy_tmp;
                                        d_y2[d_Inc] = view_y;
                                        d_ParmID[d_Inc] = last_d_ParmID;
                                        selected_N = d_Inc;
                                        mouse_selected = false;
                                        if (Math.Abs(d_z1[d_Inc] - d_z2[d_Inc]) < 0.001)
                                        {
                                            d_Inc--;
                                            selected_N = 0;
                                        }
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        msf = i;
                                    }
                                    break;
                                case elem.wall3:
                                    if (mouse_selected)
                                    {
                                        // wall3 follows the same drop rule as the other planar
                                        // members in this view, using last_w3_ParmID.
                                        w3_Inc++;
                                        w3_exist[w3_Inc] = true;
                                        w3_x1[w3_Inc] = last_sx;
                                        w3_z1[w3_Inc] = last_sy;
                                        w3_y1[w3_Inc] = view_y;
                                        w3_x2[w3_Inc] = last_sx_tmp;
                                        w3_z2[w3_Inc] = last_sy_tmp;
                                        w3_y2[w3_Inc] = view_y;
                                        w3_ParmID[w3_Inc] = last_w3_ParmID;
                                        selected_N = w3_Inc;
                                        mouse_selected = false;
                                        if (Math.Abs(w3_z1[w3_Inc] - w3_z2[w3_Inc]) < 0.001)
                                        {
                                            w3_Inc--;
                                            selected_N = 0;
                                        }
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        msf = i;
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Frame view, select mode. Only members with both ends within 0.001 of
                        // view_y lie in this frame.
                        selected_N = 0;
                        // Neither this switch nor the make switch of this view has a floor or
                        // floor2 case, so those tools neither create nor select anything here.
                        switch (element)
                        {
                            case elem.column: //柱
                            case elem.beam: //横架材
                                // Columns and beams are searched together in the f_* arrays, so
                                // the column tool can select a beam in this view, and the beam
                                // tool a column.
                                for (i = 1; i <= f_Inc; i++)
                                {
                                    // Apart from the view_y test, no storey test is applied, so
                                    // members on every level of the frame are candidates.
                                    if (f_exist[i] && Math.Abs(f_y1[i] - view_y) < 0.001 && Math.Abs(f_y2[i] - view_y) < 0.001)
                                    {
                                        // Horizontal members are hit within a 20 px band in Z and
                                        // strictly between their X ends. Vertical ones use the
                                        // same band with the axes swapped. Sloped ones use the
                                        // bounding box.
                                        if (f_z1[i] == f_z2[i])
                                        {
                                            // Example: f_z1=2800, view_size=0.1 and py0=500 draw
                                            // the beam at screen Y 220, so the band accepts e.Y
                                            // from 201 to 239.
                                            if (Math.Abs(e.Y - py0 + (int)(f_z1[i] * view_size)) < 20 && (e.X > px0 + (int)(f_x1[i] * view_size) && e.X < px0 + (int)(f_x2[i] * view_size) || e.X > px0 + (int)(f_x2[i] * view_size) && e.X < px0 + (int)(f_x1[i] * view_size)))
                                            {
                                                selected_N = i;
                                                break;
                                            }
                                        }
                                        else if (f_x1[i] == f_x2[i])
                                        {
                                            // A vertical member is hit in a 20 px band around its
                                            // screen X and strictly between its two end heights on
                                            // screen.
                                            if (Math.Abs(e.X - px0 - (int)(f_x1[i] * view_size)) < 20 && (e.Y > py0 - (int)(f_z1[i] * view_size) && e.Y < py0 - (int)(f_z2[i] * view_size) || e.Y > py0 - (int)(f_z2[i] * view_size) && e.Y < py0 - (int)(f_z1[i] * view_size)))
                                            {
                                                selected_N = i;
                                                break;
                                            }
                                        }
                                        else if (e.X > px0 + (int)(f_x1[i] * view_size) && e.X < px0 + (int)(f_x2[i] * view_size) && e.Y > py0 - (int)(f_z1[i] * view_size) && e.Y < py0 - (int)(f_z2[i] * view_size) ||
                                                e.X > px0 + (int)(f_x2[i] * view_size) && e.X < px0 + (int)(f_x1[i] * view_size) && e.Y > py0 - (int)(f_z2[i] * view_size) && e.Y < py0 - (int)(f_z1[i] * view_size) ||
                                                e.X > px0 + (int)(f_x2[i] * view_size) && e.X < px0 + (int)(f_x1[i] * view_size) && e.Y > py0 - (int)(f_z1[i] * view_size) && e.Y < py0 - (int)(f_z2[i] * view_size) ||
                                                e.X > px0 + (int)(f_x1[i] * view_size) && e.X < px0 + (int)(f_x2[i] * view_size) && e.Y > py0 - (int)(f_z2[i] * view_size) && e.Y < py0 - (int)(f_z1[i] * view_size))
                                        {
                                            // Sloped members are hit anywhere inside the screen
                                            // rectangle spanned by their ends.
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.wall: //壁
                                // Planar members here (walls, braces, posts, dampers) are hit
                                // anywhere inside their X-Z bounding box, with no line band.
                                for (i = 1; i <= w_Inc; i++)
                                {
                                    // A wall qualifies when both ends lie in the viewed frame.
                                    // There is no storey test, so walls on any level can be
                                    // picked.
                                    if (w_exist[i] && Math.Abs(w_y1[i] - view_y) < 0.001 && Math.Abs(w_y2[i] - view_y) < 0.001)
                                    {
                                        if (e.X > px0 + (int)(w_x1[i] * view_size) && e.X < px0 + (int)(w_x2[i] * view_size) && e.Y > py0 - (int)(w_z1[i] * view_size) && e.Y < py0 - (int)(w_z2[i] * view_size) ||
                                            e.X > px0 + (int)(w_x2[i] * view_size) && e.X < px0 + (int)(w_x1[i] * view_size) && e.Y > py0 - (int)(w_z2[i] * view_size) && e.Y < py0 - (int)(w_z1[i] * view_size) ||
                                            e.X > px0 + (int)(w_x2[i] * view_size) && e.X < px0 + (int)(w_x1[i] * view_size) && e.Y > py0 - (int)(w_z1[i] * view_size) && e.Y < py0 - (int)(w_z2[i] * view_size) ||
                                            e.X > px0 + (int)(w_x1[i] * view_size) && e.X < px0 + (int)(w_x2[i] * view_size) && e.Y > py0 - (int)(w_z2[i] * view_size) && e.Y < py0 - (int)(w_z1[i] * view_size))
                                        {
                                            // The first wall whose rectangle holds the press wins,
                                            // so where walls overlap the lowest index is chosen.
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.brace: //筋かい
                                for (i = 1; i <= b_Inc; i++)
                                {
                                    // Braces are hit inside their whole X-Z rectangle. For a
                                    // diagonal brace this covers the full panel it crosses, not
                                    // just the diagonal line.
                                    if (b_exist[i] && Math.Abs(b_y1[i] - view_y) < 0.001 && Math.Abs(b_y2[i] - view_y) < 0.001)
                                    {
                                        if (e.X > px0 + (int)(b_x1[i] * view_size) && e.X < px0 + (int)(b_x2[i] * view_size) && e.Y > py0 - (int)(b_z1[i] * view_size) && e.Y < py0 - (int)(b_z2[i] * view_size) ||
                                            e.X > px0 + (int)(b_x2[i] * view_size) && e.X < px0 + (int)(b_x1[i] * view_size) && e.Y > py0 - (int)(b_z2[i] * view_size) && e.Y < py0 - (int)(b_z1[i] * view_size) ||
                                            e.X > px0 + (int)(b_x2[i] * view_size) && e.X < px0 + (int)(b_x1[i] * view_size) && e.Y > py0 - (int)(b_z1[i] * view_size) && e.Y < py0 - (int)(b_z2[i] * view_size) ||
                                            e.X > px0 + (int)(b_x1[i] * view_size) && e.X < px0 + (int)(b_x2[i] * view_size) && e.Y > py0 - (int)(b_z2[i] * view_size) && e.Y < py0 - (int)(b_z1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.wall2: //壁２
                                for (i = 1; i <= w2_Inc; i++)
                                {
                                    // wall2 records are matched on view_y in the same way as
                                    // walls.
                                    if (w2_exist[i] && Math.Abs(w2_y1[i] - view_y) < 0.001 && Math.Abs(w2_y2[i] - view_y) < 0.001)
                                    {
                                        if (e.X > px0 + (int)(w2_x1[i] * view_size) && e.X < px0 + (int)(w2_x2[i] * view_size) && e.Y > py0 - (int)(w2_z1[i] * view_size) && e.Y < py0 - (int)(w2_z2[i] * view_size) ||
                                            e.X > px0 + (int)(w2_x2[i] * view_size) && e.X < px0 + (int)(w2_x1[i] * view_size) && e.Y > py0 - (int)(w2_z2[i] * view_size) && e.Y < py0 - (int)(w2_z1[i] * view_size) ||
                                            e.X > px0 + (int)(w2_x2[i] * view_size) && e.X < px0 + (int)(w2_x1[i] * view_size) && e.Y > py0 - (int)(w2_z1[i] * view_size) && e.Y < py0 - (int)(w2_z2[i] * view_size) ||
                                            e.X > px0 + (int)(w2_x1[i] * view_size) && e.X < px0 + (int)(w2_x2[i] * view_size) && e.Y > py0 - (int)(w2_z2[i] * view_size) && e.Y < py0 - (int)(w2_z1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.post: //間柱
                                for (i = 1; i <= s_Inc; i++)
                                {
                                    // Posts have no line band in this view, so a vertical post
                                    // with equal X at both ends has an empty X range and cannot be
                                    // hit by this test.
                                    if (s_exist[i] && Math.Abs(s_y1[i] - view_y) < 0.001 && Math.Abs(s_y2[i] - view_y) < 0.001)
                                    {
                                        if (e.X > px0 + (int)(s_x1[i] * view_size) && e.X < px0 + (int)(s_x2[i] * view_size) && e.Y > py0 - (int)(s_z1[i] * view_size) && e.Y < py0 - (int)(s_z2[i] * view_size) ||
                                            e.X > px0 + (int)(s_x2[i] * view_size) && e.X < px0 + (int)(s_x1[i] * view_size) && e.Y > py0 - (int)(s_z2[i] * view_size) && e.Y < py0 - (int)(s_z1[i] * view_size) ||
                                            e.X > px0 + (int)(s_x2[i] * view_size) && e.X < px0 + (int)(s_x1[i] * view_size) && e.Y > py0 - (int)(s_z1[i] * view_size) && e.Y < py0 - (int)(s_z2[i] * view_size) ||
                                            e.X > px0 + (int)(s_x1[i] * view_size) && e.X < px0 + (int)(s_x2[i] * view_size) && e.Y > py0 - (int)(s_z2[i] * view_size) && e.Y < py0 - (int)(s_z1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.damper: //制振ダンパー
                                for (i = 1; i <= d_Inc; i++)
                                {
                                    // Dampers are matched like braces, with no screen offset in
                                    // this view.
                                    if (d_exist[i] && Math.Abs(d_y1[i] - view_y) < 0.001 && Math.Abs(d_y2[i] - view_y) < 0.001)
                                    {
                                        if (e.X > px0 + (int)(d_x1[i] * view_size) && e.X < px0 + (int)(d_x2[i] * view_size) && e.Y > py0 - (int)(d_z1[i] * view_size) && e.Y < py0 - (int)(d_z2[i] * view_size) ||
                                            e.X > px0 + (int)(d_x2[i] * view_size) && e.X < px0 + (int)(d_x1[i] * view_size) && e.Y > py0 - (int)(d_z2[i] * view_size) && e.Y < py0 - (int)(d_z1[i] * view_size) ||
                                            e.X > px0 + (int)(d_x2[i] * view_size) && e.X < px0 + (int)(d_x1[i] * view_size) && e.Y > py0 - (int)(d_z1[i] * view_size) && e.Y < py0 - (int)(d_z2[i] * view_size) ||
                                            e.X > px0 + (int)(d_x1[i] * view_size) && e.X < px0 + (int)(d_x2[i] * view_size) && e.Y > py0 - (int)(d_z2[i] * view_size) && e.Y < py0 - (int)(d_z1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.wall3: //壁３
                                for (i = 1; i <= w3_Inc; i++)
                                {
                                    // wall3 records are matched on view_y and the X-Z rectangle,
                                    // in the same way as walls.
                                    if (w3_exist[i] && Math.Abs(w3_y1[i] - view_y) < 0.001 && Math.Abs(w3_y2[i] - view_y) < 0.001)
                                    {
                                        if (e.X > px0 + (int)(w3_x1[i] * view_size) && e.X < px0 + (int)(w3_x2[i] * view_size) && e.Y > py0 - (int)(w3_z1[i] * view_size) && e.Y < py0 - (int)(w3_z2[i] * view_size) ||
                                            e.X > px0 + (int)(w3_x2[i] * view_size) && e.X < px0 + (int)(w3_x1[i] * view_size) && e.Y > py0 - (int)(w3_z2[i] * view_size) && e.Y < py0 - (int)(w3_z1[i] * view_size) ||
                                            e.X > px0 + (int)(w3_x2[i] * view_size) && e.X < px0 + (int)(w3_x1[i] * view_size) && e.Y > py0 - (int)(w3_z1[i] * view_size) && e.Y < py0 - (int)(w3_z2[i] * view_size) ||
                                            e.X > px0 + (int)(w3_x1[i] * view_size) && e.X < px0 + (int)(w3_x2[i] * view_size) && e.Y > py0 - (int)(w3_z2[i] * view_size) && e.Y < py0 - (int)(w3_z1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
                //*****立面図
                else if (view_mode == 2)
                {
                    // Elevation (Y-Z) view. It mirrors the frame view, with the screen horizontal
                    // being model Y and X fixed at view_x. The snap candidates use the by[] grid
                    // lines in place of bx[].
                    if (make)
                    {
                        // The grid targets here pair by lines with bz lines. Screen X maps to
                        // model Y through px0 and view_size.
                        if (base_select) //基準線上に拘束
                        {
                            // The loop bound is by_N, so the number of horizontal grid targets
                            // here follows the Y grid, not the X grid.
                            for (i = 1; i <= by_N; i++)
                            {
                                for (j = 1; j <= bz_N; j++)
                                {
                                    // Example: view_size=0.1, px0=100 and by[i]=1820 give 18200. A
                                    // cursor at e.X=277 gives (277-100+5)*100=18200, a distance of
                                    // 0.
                                    if (Math.Abs((e.X - px0 + 5) * 100 - (int)(by[i] * view_size * 100)) <= t1 && Math.Abs((-e.Y + py0 + 5) * 100 - (int)(bz[j] * view_size * 100)) <= t2)
                                    {
                                        // The snapped Y lands in last_sx_tmp, because that
                                        // variable holds the screen-horizontal value in every
                                        // view.
                                        last_sx_tmp = by[i];
                                        last_sy_tmp = bz[j];
                                        t1 = Math.Abs((e.X - px0 + 5) * 100 - (int)(by[i] * view_size * 100));
                                        t2 = Math.Abs((-e.Y + py0 + 5) * 100 - (int)(bz[j] * view_size * 100));
                                        mouse_sel = true;
                                    }
                                }
                                if (module_select)
                                {
                                    // Floor levels are paired with each by line, in the same way
                                    // as bx lines in frame view.
                                    for (j = 0; j <= floor_number; j++) // 通り芯のみ選択可能
                                    {
                                        if (Math.Abs((e.X - px0 + 5) * 100 - (int)(by[i] * view_size * 100)) <= t1 && Math.Abs((-e.Y + py0 + 10) * 100 - (int)(w_floor[j] * view_size * 100)) <= t2)
                                        {
                                            last_sx_tmp = by[i];
                                            last_sy_tmp = w_floor[j];
                                            t1 = Math.Abs((e.X - px0 + 5) * 100 - (int)(by[i] * view_size * 100));
                                            t2 = Math.Abs((-e.Y + py0 + 10) * 100 - (int)(w_floor[j] * view_size * 100));
                                            mouse_sel = true;
                                        }
                                    }
                                }
                            }
                            if (module_select)
                            {
                                // A module step in model Y is paired here with bz grid lines. The
                                // result is a multiple of module/2 along Y.
                                for (i = 1; i <= bz_N; i++)
                                {
                                    if ((e.X - px0 + 10) * 100 % (int)(module / 2 * view_size * 100) <= t1 && Math.Abs((-e.Y + py0 + 5) * 100 - (int)(bz[i] * view_size * 100)) <= t2)
                                    {
                                        last_sx_tmp = (e.X - px0 + 10) * 100 / (int)(module / 2 * view_size * 100) * module / 2;
                                        last_sy_tmp = bz[i];
                                        t1 = (e.X - px0 + 10) * 100 % (int)(module / 2 * view_size * 100);
                                        t2 = Math.Abs((-e.Y + py0 + 5) * 100 - (int)(bz[i] * view_size * 100));
                                        mouse_sel = true;
                                    }
                                }
                            }
                        }
                        if (module_select)
                        {
                            // Module Y with floor levels is tried regardless of base_select, as in
                            // frame view. With base_select off these are the only targets.
                            for (i = 0; i <= floor_number; i++)
                            {
                                if ((e.X - px0 + 10) * 100 % (int)(module / 2 * view_size * 100) <= t1 && Math.Abs((-e.Y + py0 + 10) * 100 - (int)(w_floor[i] * view_size * 100)) <= t2)
                                {
                                    last_sx_tmp = (e.X - px0 + 10) * 100 / (int)(module / 2 * view_size * 100) * module / 2;
                                    last_sy_tmp = w_floor[i];
                                    t1 = (e.X - px0 + 10) * 100 % (int)(module / 2 * view_size * 100);
                                    t2 = (-e.Y + py0 + 10) * 100 % (int)(module / 2 * view_size * 100);
                                    mouse_sel = true;
                                }
                            }
                        }
                        // Clearing selected_N after snapping means a first click, or a press that
                        // does not snap, leaves nothing selected.
                        selected_N = 0;
                        if (mouse_sel)
                        {
                            // Like the frame view, this switch has no floor or floor2 case, so
                            // those tools do nothing in elevation.
                            switch (element)
                            {
                                case elem.column:// 柱
                                case elem.beam:// 横架材
                                    if (mouse_selected)
                                    {
                                        // The slot is taken before the length test and handed back
                                        // if the member has no length.
                                        f_Inc++;
                                        f_exist[f_Inc] = true;
                                        // In this view last_sx holds a model Y value, so it is
                                        // stored into y1, and x is set to view_x.
                                        f_y1[f_Inc] = last_sx;
                                        f_z1[f_Inc] = last_sy;
                                        // Both ends take view_x, so the member lies in the viewed
                                        // elevation plane and matches the elevation select test.
                                        f_x1[f_Inc] = view_x;
                                        f_y2[f_Inc] = last_sx_tmp;
                                        f_z2[f_Inc] = last_sy_tmp;
                                        f_x2[f_Inc] = view_x;
                                        // f_ele follows the Z comparison, as in frame view, while
                                        // the section defaults follow the tool.
                                        if (f_z1[f_Inc] == f_z2[f_Inc]) f_ele[f_Inc] = 1; else f_ele[f_Inc] = 2;
                                        // The length test uses Y and Z. Example: ends (Y 0, Z 0)
                                        // and (Y 0, Z 0.005) give 0.000025, which is under 0.0001,
                                        // so the record is rolled back.
                                        if ((f_y1[f_Inc] - f_y2[f_Inc]) * (f_y1[f_Inc] - f_y2[f_Inc]) + (f_z1[f_Inc] - f_z2[f_Inc]) * (f_z1[f_Inc] - f_z2[f_Inc]) > 0.0001)
                                        {
                                            if (element == elem.column)
                                            {
                                                f_b[f_Inc] = last_c_b;
                                                f_h[f_Inc] = last_c_h;
                                                f_ParmID[f_Inc] = last_c_ParmID;
                                                f_SParmID1[f_Inc] = last_c_SParmID1;
                                                f_SParmID2[f_Inc] = last_c_SParmID2;
                                            }
                                            else
                                            {
                                                f_b[f_Inc] = last_f_b;
                                                f_h[f_Inc] = last_f_h;
                                                f_ParmID[f_Inc] = last_f_ParmID;
                                                f_SParmID1[f_Inc] = last_f_SParmID1;
                                                f_SParmID2[f_Inc] = last_f_SParmID2;
                                            }
                                            selected_N = f_Inc;
                                            mouse_selected = false;
                                        }
                                        else
                                        {
                                            f_exist[f_Inc] = false;
                                            f_Inc--;
                                        }
                                    }
                                    else
                                    {
                                        // Only the snapped Y and Z are stored. The X of the member
                                        // will come from view_x on the second click.
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        msf = i;
                                    }
                                    break;
                                case elem.wall: //壁
                                    if (mouse_selected)
                                    {
                                        // Walls in this view take their Y from the clicks and
                                        // their X from view_x, and are dropped only when they have
                                        // no height.
                                        w_Inc++;
                                        w_exist[w_Inc] = true;
                                        w_y1[w_Inc] = last_sx;
                                        w_z1[w_Inc] = last_sy;
                                        w_x1[w_Inc] = view_x;
                                        w_y2[w_Inc] = last_sx_tmp;
                                        w_z2[w_Inc] = last_sy_tmp;
                                        w_x2[w_Inc] = view_x;
                                        w_ParmID[w_Inc] = last_w_ParmID;
                                        selected_N = w_Inc;
                                        mouse_selected = false;
                                        if (Math.Abs(w_z1[w_Inc] - w_z2[w_Inc]) < 0.001)
                                        {
                                            w_Inc--;
                                            selected_N = 0;
                                        }
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        msf = i;
                                    }
                                    break;
                                case elem.brace: //筋かい
                                    if (mouse_selected)
                                    {
                                        // Braces in this view keep both clicked heights, and both
                                        // ends take view_x.
                                        b_Inc++;
                                        b_exist[b_Inc] = true;
                                        b_y1[b_Inc] = last_sx;
                                        b_z1[b_Inc] = last_sy;
                                        b_x1[b_Inc] = view_x;
                                        b_y2[b_Inc] = last_sx_tmp;
                                        b_z2[b_Inc] = last_sy_tmp;
                                        b_x2[b_Inc] = view_x;
                                        b_ParmID[b_Inc] = last_b_ParmID;
                                        selected_N = b_Inc;
                                        mouse_selected = false;
                                        if (Math.Abs(b_z1[b_Inc] - b_z2[b_Inc]) < 0.001)
                                        {
                                            b_Inc--;
                                            selected_N = 0;
                                        }
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        msf = i;
                                    }
                                    break;
                                case elem.wall2: //壁２
                                    if (mouse_selected)
                                    {
                                        // wall2 here follows the elevation wall pattern on the
                                        // w2_* arrays.
                                        w2_Inc++;
                                        w2_exist[w2_Inc] = true;
                                        w2_y1[w2_Inc] = last_sx;
                                        w2_z1[w2_Inc] = last_sy;
                                        w2_x1[w2_Inc] = view_x;
                                        w2_y2[w2_Inc] = last_sx_tmp;
                                        w2_z2[w2_Inc] = last_sy_tmp;
                                        w2_x2[w2_Inc] = view_x;
                                        w2_ParmID[w2_Inc] = last_w2_ParmID;
                                        selected_N = w2_Inc;
                                        mouse_selected = false;
                                        if (Math.Abs(w2_z1[w2_Inc] - w2_z2[w2_Inc]) < 0.001)
                                        {
                                            w2_Inc--;
                                            selected_N = 0;
                                        }
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        msf = i;
                                    }
                                    break;
                                case elem.post: //間柱
                                    if (mouse_selected)
                                    {
                                        // Posts in elevation are kept whatever their extent, and
                                        // no ParmID is assigned.
                                        s_Inc++;
                                        s_exist[s_Inc] = true;
                                        s_y1[s_Inc] = last_sx;
                                        s_z1[s_Inc] = last_sy;
                                        s_x1[s_Inc] = view_x;
                                        s_y2[s_Inc] = last_sx_tmp;
                                        s_z2[s_Inc] = last_sy_tmp;
                                        s_x2[s_Inc] = view_x;
                                        selected_N = s_Inc;
                                        mouse_selected = false;
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        msf = i;
                                    }
                                    break;
                                case elem.damper://制振ダンパー
                                    if (mouse_selected)
                                    {
                                        // Dampers in elevation follow the brace pattern, with
                                        // last_d_ParmID.
                                        d_Inc++;
                                        d_exist[d_Inc] = true;
                                        d_y1[d_Inc] = last_sx;
                                        d_z1[d_Inc] = last_sy;
                                        d_x1[d_Inc] = view_x;
                                        d_y2[d_Inc] = last_sx_tmp;
                                        d_z2[d_Inc] = last_sy_tmp;
                                        d_x2[d_Inc] = view_x;
                                        d_ParmID[d_Inc] = last_d_ParmID;
                                        selected_N = d_Inc;
                                        mouse_selected = false;
                                        if (Math.Abs(d_z1[d_Inc] - d_z2[d_Inc]) < 0.001)
                                        {
                                            d_Inc--;
                                            selected_N = 0;
                                        }
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        msf = i;
                                    }
                                    break;
                                case elem.wall3://壁３
                                    if (mouse_selected)
                                    {
                                        // wall3 in elevation follows the wall pattern, with
                                        // last_w3_ParmID.
                                        w3_Inc++;
                                        w3_exist[w3_Inc] = true;
                                        w3_y1[w3_Inc] = last_sx;
                                        w3_z1[w3_Inc] = last_sy;
                                        w3_x1[w3_Inc] = view_x;
                                        w3_y2[w3_Inc] = last_sx_tmp;
                                        w3_z2[w3_Inc] = last_sy_tmp;
                                        w3_x2[w3_Inc] = view_x;
                                        w3_ParmID[w3_Inc] = last_w3_ParmID;
                                        selected_N = w3_Inc;
                                        mouse_selected = false;
                                        if (Math.Abs(w3_z1[w3_Inc] - w3_z2[w3_Inc]) < 0.001)
                                        {
                                            w3_Inc--;
                                            selected_N = 0;
                                        }
                                    }
                                    else
                                    {
                                        mouse_selected = true;
                                        last_x = e.X;
                                        last_y = e.Y;
                                        last_sx = last_sx_tmp;
                                        last_sy = last_sy_tmp;
                                        msf = i;
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Elevation select mode: members qualify when both ends are within 0.001
                        // of view_x.
                        selected_N = 0;
                        // As in frame view, there is no floor or floor2 case here.
                        switch (element)
                        {
                            case elem.column:// 柱
                            case elem.beam:// 横架材
                                // The column and beam tools both search the f_* arrays, so either
                                // one can select either kind of record.
                                for (i = 1; i <= f_Inc; i++)
                                {
                                    // There is no storey test, so members on every level of this
                                    // elevation are candidates.
                                    if (f_exist[i] && Math.Abs(f_x1[i] - view_x) < 0.001 && Math.Abs(f_x2[i] - view_x) < 0.001)
                                    {
                                        if (f_z1[i] == f_z2[i])
                                        {
                                            // A horizontal member is hit in a 20 px band around
                                            // its screen height and strictly between its end Y
                                            // pixels.
                                            if (Math.Abs(e.Y - py0 + (int)(f_z1[i] * view_size)) < 20 && (e.X > px0 + (int)(f_y1[i] * view_size) && e.X < px0 + (int)(f_y2[i] * view_size) || e.X > px0 + (int)(f_y2[i] * view_size) && e.X < px0 + (int)(f_y1[i] * view_size)))
                                            {
                                                selected_N = i;
                                                break;
                                            }
                                        }
                                        else if (f_y1[i] == f_y2[i])
                                        {
                                            // A member with both ends at one Y is vertical on
                                            // screen, so it is hit in a 20 px band around that Y.
                                            if (Math.Abs(e.X - px0 - (int)(f_y1[i] * view_size)) < 20 && (e.Y > py0 - (int)(f_z1[i] * view_size) && e.Y < py0 - (int)(f_z2[i] * view_size) || e.Y > py0 - (int)(f_z2[i] * view_size) && e.Y < py0 - (int)(f_z1[i] * view_size)))
                                            {
                                                selected_N = i;
                                                break;
                                            }
                                        }
                                        else if (e.X > px0 + (int)(f_y1[i] * view_size) && e.X < px0 + (int)(f_y2[i] * view_size) && e.Y > py0 - (int)(f_z1[i] * view_size) && e.Y < py0 - (int)(f_z2[i] * view_size) ||
                                                e.X > px0 + (int)(f_y2[i] * view_size) && e.X < px0 + (int)(f_y1[i] * view_size) && e.Y > py0 - (int)(f_z2[i] * view_size) && e.Y < py0 - (int)(f_z1[i] * view_size) ||
                                                e.X > px0 + (int)(f_y2[i] * view_size) && e.X < px0 + (int)(f_y1[i] * view_size) && e.Y > py0 - (int)(f_z1[i] * view_size) && e.Y < py0 - (int)(f_z2[i] * view_size) ||
                                                e.X > px0 + (int)(f_y1[i] * view_size) && e.X < px0 + (int)(f_y2[i] * view_size) && e.Y > py0 - (int)(f_z2[i] * view_size) && e.Y < py0 - (int)(f_z1[i] * view_size))
                                        {
                                            // Sloped members are hit anywhere inside the Y-Z
                                            // rectangle spanned by their ends.
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.wall: //壁
                                for (i = 1; i <= w_Inc; i++)
                                {
                                    // Walls are matched on view_x and hit anywhere inside their
                                    // Y-Z rectangle.
                                    if (w_exist[i] && Math.Abs(w_x1[i] - view_x) < 0.001 && Math.Abs(w_x2[i] - view_x) < 0.001)
                                    {
                                        if (e.X > px0 + (int)(w_y1[i] * view_size) && e.X < px0 + (int)(w_y2[i] * view_size) && e.Y > py0 - (int)(w_z1[i] * view_size) && e.Y < py0 - (int)(w_z2[i] * view_size) ||
                                            e.X > px0 + (int)(w_y2[i] * view_size) && e.X < px0 + (int)(w_y1[i] * view_size) && e.Y > py0 - (int)(w_z2[i] * view_size) && e.Y < py0 - (int)(w_z1[i] * view_size) ||
                                            e.X > px0 + (int)(w_y2[i] * view_size) && e.X < px0 + (int)(w_y1[i] * view_size) && e.Y > py0 - (int)(w_z1[i] * view_size) && e.Y < py0 - (int)(w_z2[i] * view_size) ||
                                            e.X > px0 + (int)(w_y1[i] * view_size) && e.X < px0 + (int)(w_y2[i] * view_size) && e.Y > py0 - (int)(w_z2[i] * view_size) && e.Y < py0 - (int)(w_z1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.brace: //筋かい
                                for (i = 1; i <= b_Inc; i++)
                                {
                                    // Braces are hit anywhere inside their Y-Z rectangle, which
                                    // covers the full panel a diagonal brace crosses.
                                    if (b_exist[i] && Math.Abs(b_x1[i] - view_x) < 0.001 && Math.Abs(b_x2[i] - view_x) < 0.001)
                                    {
                                        if (e.X > px0 + (int)(b_y1[i] * view_size) && e.X < px0 + (int)(b_y2[i] * view_size) && e.Y > py0 - (int)(b_z1[i] * view_size) && e.Y < py0 - (int)(b_z2[i] * view_size) ||
                                            e.X > px0 + (int)(b_y2[i] * view_size) && e.X < px0 + (int)(b_y1[i] * view_size) && e.Y > py0 - (int)(b_z2[i] * view_size) && e.Y < py0 - (int)(b_z1[i] * view_size) ||
                                            e.X > px0 + (int)(b_y2[i] * view_size) && e.X < px0 + (int)(b_y1[i] * view_size) && e.Y > py0 - (int)(b_z1[i] * view_size) && e.Y < py0 - (int)(b_z2[i] * view_size) ||
                                            e.X > px0 + (int)(b_y1[i] * view_size) && e.X < px0 + (int)(b_y2[i] * view_size) && e.Y > py0 - (int)(b_z2[i] * view_size) && e.Y < py0 - (int)(b_z1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.wall2: //壁２
                                for (i = 1; i <= w2_Inc; i++)
                                {
                                    // wall2 records are matched on view_x in the same way as
                                    // walls.
                                    if (w2_exist[i] && Math.Abs(w2_x1[i] - view_x) < 0.001 && Math.Abs(w2_x2[i] - view_x) < 0.001)
                                    {
                                        if (e.X > px0 + (int)(w2_y1[i] * view_size) && e.X < px0 + (int)(w2_y2[i] * view_size) && e.Y > py0 - (int)(w2_z1[i] * view_size) && e.Y < py0 - (int)(w2_z2[i] * view_size) ||
                                            e.X > px0 + (int)(w2_y2[i] * view_size) && e.X < px0 + (int)(w2_y1[i] * view_size) && e.Y > py0 - (int)(w2_z2[i] * view_size) && e.Y < py0 - (int)(w2_z1[i] * view_size) ||
                                            e.X > px0 + (int)(w2_y2[i] * view_size) && e.X < px0 + (int)(w2_y1[i] * view_size) && e.Y > py0 - (int)(w2_z1[i] * view_size) && e.Y < py0 - (int)(w2_z2[i] * view_size) ||
                                            e.X > px0 + (int)(w2_y1[i] * view_size) && e.X < px0 + (int)(w2_y2[i] * view_size) && e.Y > py0 - (int)(w2_z2[i] * view_size) && e.Y < py0 - (int)(w2_z1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.post: //間柱
                                for (i = 1; i <= s_Inc; i++)
                                {
                                    // A post with equal Y at both ends has an empty Y range, so
                                    // this rectangle test cannot hit it.
                                    if (s_exist[i] && Math.Abs(s_x1[i] - view_x) < 0.001 && Math.Abs(s_x2[i] - view_x) < 0.001)
                                    {
                                        if (e.X > px0 + (int)(s_y1[i] * view_size) && e.X < px0 + (int)(s_y2[i] * view_size) && e.Y > py0 - (int)(s_z1[i] * view_size) && e.Y < py0 - (int)(s_z2[i] * view_size) ||
                                            e.X > px0 + (int)(s_y2[i] * view_size) && e.X < px0 + (int)(s_y1[i] * view_size) && e.Y > py0 - (int)(s_z2[i] * view_size) && e.Y < py0 - (int)(s_z1[i] * view_size) ||
                                            e.X > px0 + (int)(s_y2[i] * view_size) && e.X < px0 + (int)(s_y1[i] * view_size) && e.Y > py0 - (int)(s_z1[i] * view_size) && e.Y < py0 - (int)(s_z2[i] * view_size) ||
                                            e.X > px0 + (int)(s_y1[i] * view_size) && e.X < px0 + (int)(s_y2[i] * view_size) && e.Y > py0 - (int)(s_z2[i] * view_size) && e.Y < py0 - (int)(s_z1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.damper: //制振ダンパー
                                for (i = 1; i <= d_Inc; i++)
                                {
                                    // Dampers are matched on view_x and the Y-Z rectangle.
                                    if (d_exist[i] && Math.Abs(d_x1[i] - view_x) < 0.001 && Math.Abs(d_x2[i] - view_x) < 0.001)
                                    {
                                        if (e.X > px0 + (int)(d_y1[i] * view_size) && e.X < px0 + (int)(d_y2[i] * view_size) && e.Y > py0 - (int)(d_z1[i] * view_size) && e.Y < py0 - (int)(d_z2[i] * view_size) ||
                                            e.X > px0 + (int)(d_y2[i] * view_size) && e.X < px0 + (int)(d_y1[i] * view_size) && e.Y > py0 - (int)(d_z2[i] * view_size) && e.Y < py0 - (int)(d_z1[i] * view_size) ||
                                            e.X > px0 + (int)(d_y2[i] * view_size) && e.X < px0 + (int)(d_y1[i] * view_size) && e.Y > py0 - (int)(d_z1[i] * view_size) && e.Y < py0 - (int)(d_z2[i] * view_size) ||
                                            e.X > px0 + (int)(d_y1[i] * view_size) && e.X < px0 + (int)(d_y2[i] * view_size) && e.Y > py0 - (int)(d_z2[i] * view_size) && e.Y < py0 - (int)(d_z1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                            case elem.wall3: //壁３
                                for (i = 1; i <= w3_Inc; i++)
                                {
                                    // wall3 records are matched on view_x and the Y-Z rectangle.
                                    if (w3_exist[i] && Math.Abs(w3_x1[i] - view_x) < 0.001 && Math.Abs(w3_x2[i] - view_x) < 0.001)
                                    {
                                        if (e.X > px0 + (int)(w3_y1[i] * view_size) && e.X < px0 + (int)(w3_y2[i] * view_size) && e.Y > py0 - (int)(w3_z1[i] * view_size) && e.Y < py0 - (int)(w3_z2[i] * view_size) ||
                                            e.X > px0 + (int)(w3_y2[i] * view_size) && e.X < px0 + (int)(w3_y1[i] * view_size) && e.Y > py0 - (int)(w3_z2[i] * view_size) && e.Y < py0 - (int)(w3_z1[i] * view_size) ||
                                            e.X > px0 + (int)(w3_y2[i] * view_size) && e.X < px0 + (int)(w3_y1[i] * view_size) && e.Y > py0 - (int)(w3_z1[i] * view_size) && e.Y < py0 - (int)(w3_z2[i] * view_size) ||
                                            e.X > px0 + (int)(w3_y1[i] * view_size) && e.X < px0 + (int)(w3_y2[i] * view_size) && e.Y > py0 - (int)(w3_z2[i] * view_size) && e.Y < py0 - (int)(w3_z1[i] * view_size))
                                        {
                                            selected_N = i;
                                            break;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
                // selected_N indexes the array family of the current element tool. A value set in
                // one mode is only meaningful together with the same element.
                if (selected_N > 0)
                {
                    // The dialog is shown only on the first selection, and later selections
                    // refresh its fields in place.
                    if (first)
                    {
                        // Show(this) makes this form the dialog's owner. Once first is false,
                        // later presses only rewrite the dialog's fields.
                        dialog1.Show(this);
                        first = false;
                    }
                    // The dialog branch follows the current tool, not the kind of record that was
                    // hit. There is no post case, so selecting a post shows the dialog on the
                    // first press but never fills its fields.
                    switch (element)
                    {
                        case elem.column: //柱(選択)
                            // Every index set above belongs to a slot whose exist flag is true, so
                            // this check passes for them.
                            if (f_exist[selected_N])
                            {
                                // The name and joint labels are fixed text for each member kind.
                                // The coordinate boxes j1 and j2 show end 1 and end 2 as stored,
                                // without reordering them by height.
                                dialog1.dialog1ins.nameText = "";
                                dialog1.dialog1ins.nameText = "柱";
                                dialog1.dialog1ins.j1_labelText = "";
                                dialog1.dialog1ins.j1_labelText = "柱脚接合部";
                                dialog1.dialog1ins.j2_labelText = "柱頭接合部";
                                dialog1.dialog1ins.label2Text = "※ダブルクリックで変更";
                                dialog1.dialog1ins.e1_nameText = "柱脚";
                                dialog1.dialog1ins.e2_nameText = "柱頭";
                                dialog1.dialog1ins.e1_gBVisible = true;
                                dialog1.dialog1ins.e2_gBVisible = true;
                                dialog1.dialog1ins.dataGridView2Visible = true;
                                dialog1.dialog1ins.dataGridView3Visible = true;
                                // Coordinates are shown with double.ToString, which formats them
                                // using the current culture.
                                dialog1.dialog1ins.j1_xText = f_x1[selected_N].ToString();
                                dialog1.dialog1ins.j1_yText = f_y1[selected_N].ToString();
                                dialog1.dialog1ins.j1_zText = f_z1[selected_N].ToString();
                                dialog1.dialog1ins.j2_xText = f_x2[selected_N].ToString();
                                dialog1.dialog1ins.j2_yText = f_y2[selected_N].ToString();
                                dialog1.dialog1ins.j2_zText = f_z2[selected_N].ToString();
                                dialog1.dialog1ins.b_labelText = "幅";
                                dialog1.dialog1ins.h_labelText = "高さ";
                                dialog1.dialog1ins.bVisible = true;
                                dialog1.dialog1ins.hVisible = true;
                                // Width and height come from f_b and f_h, which creation copies
                                // from the section defaults.
                                dialog1.dialog1ins.bText = f_b[selected_N].ToString();
                                dialog1.dialog1ins.hText = f_h[selected_N].ToString();
                                // An end-condition code of 1 checks the "1" option, and any other
                                // value checks the "0" option.
                                if (f_e1[selected_N] == 1) dialog1.dialog1ins.e1_1Checked = true; else dialog1.dialog1ins.e1_0Checked = true;
                                if (f_e2[selected_N] == 1) dialog1.dialog1ins.e2_1Checked = true; else dialog1.dialog1ins.e2_0Checked = true;
                                // The cc option is offered only on the lowest level.
                                if (view_floor == 0) dialog1.dialog1ins.ccVisible = true; else dialog1.dialog1ins.ccVisible = false;
                                // cc is checked when the column spans two storeys, from this level
                                // to the level two above. It is cleared for a one-storey column,
                                // and other spans leave it unchanged. On levels near the top,
                                // view_floor + 2 may be beyond the floor table.
                                if (f_z1[selected_N] == w_floor[view_floor] && f_z2[selected_N] == w_floor[view_floor + 2])
                                {
                                    // Example: w_floor = {0, 2800, 5600} and view_floor 0. A
                                    // column from 0 to 5600 checks cc, one from 0 to 2800 clears
                                    // it, and one from 2800 to 5600 leaves cc as the previous
                                    // selection set it.
                                    dialog1.dialog1ins.ccChecked = true;
                                }
                                else if (f_z1[selected_N] == w_floor[view_floor] && f_z2[selected_N] == w_floor[view_floor + 1])
                                {
                                    dialog1.dialog1ins.ccChecked = false;
                                }
                                // Slope direction and ratio controls are hidden for columns.
                                dialog1.dialog1ins.label3Visible = false;
                                dialog1.dialog1ins.directionVisible = false;
                                dialog1.dialog1ins.ratio_labelVisible = false;
                                dialog1.dialog1ins.ratioVisible = false;
                            }
                            break;
                        case elem.beam: //横架材(選択)
                            if (f_exist[selected_N])
                            {
                                // Beams use the same layout as columns, but with end-1 and end-2
                                // labels and without the cc option.
                                dialog1.dialog1ins.nameText = "";
                                dialog1.dialog1ins.nameText = "横架材";
                                dialog1.dialog1ins.j1_labelText = "";
                                dialog1.dialog1ins.j1_labelText = "1端接合部";
                                dialog1.dialog1ins.j2_labelText = "2端接合部";
                                dialog1.dialog1ins.label2Text = "※ダブルクリックで変更";
                                dialog1.dialog1ins.e1_nameText = "1端";
                                dialog1.dialog1ins.e2_nameText = "2端";
                                dialog1.dialog1ins.dataGridView2Visible = true;
                                dialog1.dialog1ins.dataGridView3Visible = true;
                                dialog1.dialog1ins.e1_gBVisible = true;
                                dialog1.dialog1ins.e2_gBVisible = true;
                                dialog1.dialog1ins.j1_xText = f_x1[selected_N].ToString();
                                dialog1.dialog1ins.j1_yText = f_y1[selected_N].ToString();
                                dialog1.dialog1ins.j1_zText = f_z1[selected_N].ToString();
                                dialog1.dialog1ins.j2_xText = f_x2[selected_N].ToString();
                                dialog1.dialog1ins.j2_yText = f_y2[selected_N].ToString();
                                dialog1.dialog1ins.j2_zText = f_z2[selected_N].ToString();
                                dialog1.dialog1ins.b_labelText = "幅";
                                dialog1.dialog1ins.h_labelText = "高さ";
                                dialog1.dialog1ins.bVisible = true;
                                dialog1.dialog1ins.hVisible = true;
                                dialog1.dialog1ins.bText = f_b[selected_N].ToString();
                                dialog1.dialog1ins.hText = f_h[selected_N].ToString();
                                // The end conditions are shown by the same rule as for columns:
                                // code 1 checks the "1" option, and any other value checks the "0"
                                // option.
                                if (f_e1[selected_N] == 1) dialog1.dialog1ins.e1_1Checked = true; else dialog1.dialog1ins.e1_0Checked = true;
                                if (f_e2[selected_N] == 1) dialog1.dialog1ins.e2_1Checked = true; else dialog1.dialog1ins.e2_0Checked = true;
                                dialog1.dialog1ins.ccVisible = false;
                                dialog1.dialog1ins.label3Visible = false;
                                dialog1.dialog1ins.directionVisible = false;
                                dialog1.dialog1ins.ratio_labelVisible = false;
                                dialog1.dialog1ins.ratioVisible = false;
                            }
                            break;
                        case elem.wall: //壁(選択)
                            if (w_exist[selected_N])
                            {
                                // Walls show only their coordinates and the ratio controls. The
                                // joint labels and the section size boxes are cleared and hidden.
                                dialog1.dialog1ins.nameText = "";
                                dialog1.dialog1ins.nameText = "壁";
                                dialog1.dialog1ins.j1_labelText = "";
                                dialog1.dialog1ins.j2_labelText = "";
                                dialog1.dialog1ins.e1_nameText = "1端";
                                dialog1.dialog1ins.e2_nameText = "2端";
                                dialog1.dialog1ins.label2Text = "";
                                // Walls, floors, braces and dampers have no connection grids,
                                // end-condition boxes or section size, so those controls are
                                // hidden.
                                dialog1.dialog1ins.dataGridView2Visible = false;
                                dialog1.dialog1ins.dataGridView3Visible = false;
                                dialog1.dialog1ins.e1_gBVisible = false;
                                dialog1.dialog1ins.e2_gBVisible = false;

                                // All six coordinates are shown as stored. Walls never show the
                                // sloped-top adjustment that floors use.
                                dialog1.dialog1ins.j1_xText = w_x1[selected_N].ToString();
                                dialog1.dialog1ins.j1_yText = w_y1[selected_N].ToString();
                                dialog1.dialog1ins.j1_zText = w_z1[selected_N].ToString();
                                dialog1.dialog1ins.j2_xText = w_x2[selected_N].ToString();
                                dialog1.dialog1ins.j2_yText = w_y2[selected_N].ToString();
                                dialog1.dialog1ins.j2_zText = w_z2[selected_N].ToString();
                                dialog1.dialog1ins.b_labelText = "";
                                dialog1.dialog1ins.h_labelText = "";
                                dialog1.dialog1ins.bVisible = false;
                                dialog1.dialog1ins.hVisible = false;
                                dialog1.dialog1ins.ccVisible = false;
                                dialog1.dialog1ins.label3Visible = false;
                                dialog1.dialog1ins.directionVisible = false;
                                // Walls, floors, floor2, braces, wall2 and wall3 show the ratio
                                // controls, while columns and beams hide them.
                                dialog1.dialog1ins.ratio_labelVisible = true;
                                dialog1.dialog1ins.ratioVisible = true;
                            }
                            break;
                        case elem.floor: //床(選択)
                            if (w_exist[selected_N])
                            {
                                // j2_zText is not written in this group of fields. It is set
                                // inside the slope branch below, because its value depends on
                                // w_diag.
                                dialog1.dialog1ins.nameText = "";
                                dialog1.dialog1ins.nameText = "床";
                                dialog1.dialog1ins.j1_labelText = "";
                                dialog1.dialog1ins.j2_labelText = "";
                                dialog1.dialog1ins.e1_nameText = "1端";
                                dialog1.dialog1ins.e2_nameText = "2端";
                                dialog1.dialog1ins.label2Text = "";
                                dialog1.dialog1ins.dataGridView2Visible = false;
                                dialog1.dialog1ins.dataGridView3Visible = false;
                                dialog1.dialog1ins.e1_gBVisible = false;
                                dialog1.dialog1ins.e2_gBVisible = false;
                                dialog1.dialog1ins.j1_xText = w_x1[selected_N].ToString();
                                dialog1.dialog1ins.j1_yText = w_y1[selected_N].ToString();
                                dialog1.dialog1ins.j1_zText = w_z1[selected_N].ToString();
                                dialog1.dialog1ins.j2_xText = w_x2[selected_N].ToString();
                                dialog1.dialog1ins.j2_yText = w_y2[selected_N].ToString();
                                // The size controls are hidden, as for walls.
                                dialog1.dialog1ins.b_labelText = "";
                                dialog1.dialog1ins.h_labelText = "";
                                dialog1.dialog1ins.bVisible = false;
                                dialog1.dialog1ins.hVisible = false;
                                dialog1.dialog1ins.ccVisible = false;
                                // direction_change is held false while the fields below are filled
                                // and set true again afterwards at line 1786.
                                dialog1.direction_change = false;
                                // Floors with w_diag above 1 are sloped. The shown top Z adds w_zm
                                // to w_z2, and the direction reads X for w_diag 3 and Y for any
                                // other value above 1. Flat floors show w_z2 unchanged.
                                if (w_diag[selected_N] > 1)
                                {
                                    dialog1.dialog1ins.label3Visible = true;
                                    dialog1.dialog1ins.directionVisible = true;
                                    // Example: w_z2=2800 with w_zm=300 shows 3100 as the second
                                    // end's height, while the stored w_z2 stays 2800.
                                    dialog1.dialog1ins.j2_zText = (w_z2[selected_N] + w_zm[selected_N]).ToString();
                                    // For a sloped floor, w_diag 3 shows "X" as the direction, and
                                    // 2 or any other value above 1 shows "Y".
                                    if (w_diag[selected_N] == 3)
                                    {
                                        dialog1.dialog1ins.directionText = "X方向";
                                    }
                                    else
                                    {
                                        dialog1.dialog1ins.directionText = "Y方向";
                                    }
                                }
                                else
                                {
                                    dialog1.dialog1ins.label3Visible = false;
                                    dialog1.dialog1ins.directionVisible = false;
                                    dialog1.dialog1ins.j2_zText = w_z2[selected_N].ToString();
                                }
                                // direction_change goes back to true only after the direction text
                                // and heights have been written.
                                dialog1.direction_change = true;
                                dialog1.dialog1ins.ratio_labelVisible = true;
                                dialog1.dialog1ins.ratioVisible = true;
                            }
                            break;
                        case elem.floor2: //床2(選択)
                            if (w2_exist[selected_N])
                            {
                                // floor2 fills the same fields as floor, but reads them from the
                                // w2_* arrays.
                                dialog1.dialog1ins.nameText = "";
                                dialog1.dialog1ins.nameText = "床2";
                                dialog1.dialog1ins.j1_labelText = "";
                                dialog1.dialog1ins.j2_labelText = "";
                                dialog1.dialog1ins.e1_nameText = "1端";
                                dialog1.dialog1ins.e2_nameText = "2端";
                                dialog1.dialog1ins.label2Text = "";
                                dialog1.dialog1ins.dataGridView2Visible = false;
                                dialog1.dialog1ins.dataGridView3Visible = false;
                                dialog1.dialog1ins.e1_gBVisible = false;
                                dialog1.dialog1ins.e2_gBVisible = false;
                                dialog1.dialog1ins.j1_xText = w2_x1[selected_N].ToString();
                                dialog1.dialog1ins.j1_yText = w2_y1[selected_N].ToString();
                                dialog1.dialog1ins.j1_zText = w2_z1[selected_N].ToString();
                                dialog1.dialog1ins.j2_xText = w2_x2[selected_N].ToString();
                                dialog1.dialog1ins.j2_yText = w2_y2[selected_N].ToString();
                                dialog1.dialog1ins.b_labelText = "";
                                dialog1.dialog1ins.h_labelText = "";
                                dialog1.dialog1ins.bVisible = false;
                                dialog1.dialog1ins.hVisible = false;
                                dialog1.dialog1ins.ccVisible = false;
                                // Same slope display rule as floors, read from the w2_* arrays.
                                // direction_change is not toggled here.
                                if (w2_diag[selected_N] > 1)
                                {
                                    dialog1.dialog1ins.label3Visible = true;
                                    dialog1.dialog1ins.directionVisible = true;
                                    // Example: w2_z2=2800 with w2_zm=450 shows 3250 as the second
                                    // end's height.
                                    dialog1.dialog1ins.j2_zText = (w2_z2[selected_N] + w2_zm[selected_N]).ToString();
                                    if (w2_diag[selected_N] == 3)
                                    {
                                        dialog1.dialog1ins.directionText = "X方向";
                                    }
                                    else
                                    {
                                        dialog1.dialog1ins.directionText = "Y方向";
                                    }
                                }
                                else
                                {
                                    dialog1.dialog1ins.label3Visible = false;
                                    dialog1.dialog1ins.directionVisible = false;
                                    dialog1.dialog1ins.j2_zText = w2_z2[selected_N].ToString();
                                }
                                dialog1.dialog1ins.ratio_labelVisible = true;
                                dialog1.dialog1ins.ratioVisible = true;
                            }
                            break;
                        case elem.brace: //筋かい(選択)
                            if (b_exist[selected_N])
                            {
                                // Braces show their two stored 3D ends and the ratio controls.
                                // Joint grids and sizes are hidden.
                                dialog1.dialog1ins.nameText = "";
                                dialog1.dialog1ins.nameText = "筋かい";
                                dialog1.dialog1ins.j1_labelText = "";
                                dialog1.dialog1ins.j2_labelText = "";
                                dialog1.dialog1ins.e1_nameText = "1端";
                                dialog1.dialog1ins.e2_nameText = "2端";
                                dialog1.dialog1ins.label2Text = "";
                                dialog1.dialog1ins.dataGridView2Visible = false;
                                dialog1.dialog1ins.dataGridView3Visible = false;
                                dialog1.dialog1ins.e1_gBVisible = false;
                                dialog1.dialog1ins.e2_gBVisible = false;
                                dialog1.dialog1ins.j1_xText = b_x1[selected_N].ToString();
                                dialog1.dialog1ins.j1_yText = b_y1[selected_N].ToString();
                                dialog1.dialog1ins.j1_zText = b_z1[selected_N].ToString();
                                dialog1.dialog1ins.j2_xText = b_x2[selected_N].ToString();
                                dialog1.dialog1ins.j2_yText = b_y2[selected_N].ToString();
                                dialog1.dialog1ins.j2_zText = b_z2[selected_N].ToString();
                                dialog1.dialog1ins.b_labelText = "";
                                dialog1.dialog1ins.h_labelText = "";
                                dialog1.dialog1ins.bVisible = false;
                                dialog1.dialog1ins.hVisible = false;
                                dialog1.dialog1ins.ccVisible = false;
                                dialog1.dialog1ins.label3Visible = false;
                                dialog1.dialog1ins.directionVisible = false;
                                dialog1.dialog1ins.ratio_labelVisible = true;
                                dialog1.dialog1ins.ratioVisible = true;
                            }
                            break;
                        case elem.wall2: //壁2(選択)
                            if (w2_exist[selected_N])
                            {
                                // wall2 uses the wall layout, reading from the w2_* arrays.
                                dialog1.dialog1ins.nameText = "";
                                dialog1.dialog1ins.nameText = "壁2";
                                dialog1.dialog1ins.j1_labelText = "";
                                dialog1.dialog1ins.j2_labelText = "";
                                dialog1.dialog1ins.e1_nameText = "1端";
                                dialog1.dialog1ins.e2_nameText = "2端";
                                dialog1.dialog1ins.label2Text = "";
                                dialog1.dialog1ins.dataGridView2Visible = false;
                                dialog1.dialog1ins.dataGridView3Visible = false;
                                dialog1.dialog1ins.e1_gBVisible = false;
                                dialog1.dialog1ins.e2_gBVisible = false;
                                dialog1.dialog1ins.j1_xText = w2_x1[selected_N].ToString();
                                dialog1.dialog1ins.j1_yText = w2_y1[selected_N].ToString();
                                dialog1.dialog1ins.j1_zText = w2_z1[selected_N].ToString();
                                dialog1.dialog1ins.j2_xText = w2_x2[selected_N].ToString();
                                dialog1.dialog1ins.j2_yText = w2_y2[selected_N].ToString();
                                dialog1.dialog1ins.j2_zText = w2_z2[selected_N].ToString();
                                dialog1.dialog1ins.b_labelText = "";
                                dialog1.dialog1ins.h_labelText = "";
                                dialog1.dialog1ins.bVisible = false;
                                dialog1.dialog1ins.hVisible = false;
                                dialog1.dialog1ins.ccVisible = false;
                                dialog1.dialog1ins.label3Visible = false;
                                dialog1.dialog1ins.directionVisible = false;
                                dialog1.dialog1ins.ratio_labelVisible = true;
                                dialog1.dialog1ins.ratioVisible = true;
                            }
                            break;
                        // The damper branch leaves the ratio controls as they were set by the
                        // previous selection.
                        case elem.damper: //制振ダンパー(選択)
                            if (d_exist[selected_N])
                            {
                                dialog1.dialog1ins.nameText = "";
                                dialog1.dialog1ins.nameText = "制振壁";
                                dialog1.dialog1ins.j1_labelText = "";
                                dialog1.dialog1ins.j2_labelText = "";
                                dialog1.dialog1ins.e1_nameText = "1端";
                                dialog1.dialog1ins.e2_nameText = "2端";
                                dialog1.dialog1ins.label2Text = "";
                                dialog1.dialog1ins.dataGridView2Visible = false;
                                dialog1.dialog1ins.dataGridView3Visible = false;
                                dialog1.dialog1ins.e1_gBVisible = false;
                                dialog1.dialog1ins.e2_gBVisible = false;
                                // All six damper coordinates are shown as stored.
                                dialog1.dialog1ins.j1_xText = d_x1[selected_N].ToString();
                                dialog1.dialog1ins.j1_yText = d_y1[selected_N].ToString();
                                dialog1.dialog1ins.j1_zText = d_z1[selected_N].ToString();
                                dialog1.dialog1ins.j2_xText = d_x2[selected_N].ToString();
                                dialog1.dialog1ins.j2_yText = d_y2[selected_N].ToString();
                                dialog1.dialog1ins.j2_zText = d_z2[selected_N].ToString();
                                dialog1.dialog1ins.b_labelText = "";
                                dialog1.dialog1ins.h_labelText = "";
                                dialog1.dialog1ins.bVisible = false;
                                dialog1.dialog1ins.hVisible = false;
                                dialog1.dialog1ins.ccVisible = false;
                                dialog1.dialog1ins.label3Visible = false;
                                dialog1.dialog1ins.directionVisible = false;
                            }
                            break;
                        case elem.wall3: //壁3(選択)
                            if (w3_exist[selected_N])
                            {
                                // wall3 uses the wall layout, reading from the w3_* arrays.
                                dialog1.dialog1ins.nameText = "";
                                dialog1.dialog1ins.nameText = "壁3";
                                dialog1.dialog1ins.j1_labelText = "";
                                dialog1.dialog1ins.j2_labelText = "";
                                dialog1.dialog1ins.e1_nameText = "1端";
                                dialog1.dialog1ins.e2_nameText = "2端";
                                dialog1.dialog1ins.label2Text = "";
                                dialog1.dialog1ins.dataGridView2Visible = false;
                                dialog1.dialog1ins.dataGridView3Visible = false;
                                dialog1.dialog1ins.e1_gBVisible = false;
                                dialog1.dialog1ins.e2_gBVisible = false;
                                dialog1.dialog1ins.j1_xText = w3_x1[selected_N].ToString();
                                dialog1.dialog1ins.j1_yText = w3_y1[selected_N].ToString();
                                dialog1.dialog1ins.j1_zText = w3_z1[selected_N].ToString();
                                dialog1.dialog1ins.j2_xText = w3_x2[selected_N].ToString();
                                dialog1.dialog1ins.j2_yText = w3_y2[selected_N].ToString();
                                dialog1.dialog1ins.j2_zText = w3_z2[selected_N].ToString();
                                dialog1.dialog1ins.b_labelText = "";
                                dialog1.dialog1ins.h_labelText = "";
                                dialog1.dialog1ins.bVisible = false;
                                dialog1.dialog1ins.hVisible = false;
                                dialog1.dialog1ins.ccVisible = false;
                                dialog1.dialog1ins.label3Visible = false;
                                dialog1.dialog1ins.directionVisible = false;
                                dialog1.dialog1ins.ratio_labelVisible = true;
                                dialog1.dialog1ins.ratioVisible = true;
                            }
                            break;
                    }
                }
                // Runs after every left click, whether it added, selected or did nothing, so the
                // drawing always reflects the updated arrays.
                model_show();
                // Keyboard focus returns to the drawing after the dialog may have taken it.
                pictureBox1.Focus();
            }
        }
    }
}

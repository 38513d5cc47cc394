/*
 * Redraws the structural model into the bitmap held by pictureBox1 and then invalidates the box so
 * it repaints. view_mode 0 draws a plan at level w_floor[view_floor], view_mode 1 draws a section
 * in the X–Z plane at y = view_y, and any other value draws the Y–Z plane at x = view_x. Each
 * member family (f, w, w2, w3, s, b, d) is kept in parallel 1-based arrays scanned up to its *_Inc
 * count and gated by its *_exist flag. Model coordinates become pixels as px0 + x*view_size and
 * py0 - y*view_size, so the vertical axis points up, and string_show places labels with the same
 * mapping.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace wallstat1
{
	public partial class mw : System.Windows.Forms.Form
	{
		/// <summary>
		/// Reads the pens, the font fnt, the point arrays F, B and D1–D4 and the w_floor table, so
		/// these must be set before the first call. It leaves pen1, pen_c and pen_c_cont with
		/// whichever DashStyle it assigned last.
		/// </summary>
		internal void model_show(){
			// The bitmap is created on first use at the box's current size, and that size is
			// stored in p_w/p_h as the reference for later size checks.
			if(pictureBox1.Image==null){
				pictureBox1.Image = new System.Drawing.Bitmap(pictureBox1.Width,pictureBox1.Height);
				p_w=pictureBox1.Width ;
				p_h=pictureBox1.Height ;
			}
			else{
				// If the box size differs from p_w × p_h, the old bitmap is disposed before a new
				// one is allocated at the current size, so its GDI memory is released.
				if(pictureBox1.Width !=p_w || pictureBox1.Height !=p_h ){
					pictureBox1.Image.Dispose();
					pictureBox1.Image = new System.Drawing.Bitmap(pictureBox1.Width,pictureBox1.Height);
				}
			}
			// Drawing goes to a Graphics on the bitmap, not on the control, so the picture
			// persists between paints until the next call to this method.
			Graphics g = Graphics.FromImage(pictureBox1.Image);
			// VisibleClipBounds covers the whole bitmap here, so this erases the previous frame.
			// back_black also picks the colour of the section labels on horizontal f members later
			// on.
			if(back_black){
				g.FillRectangle(Brushes.Black,g.VisibleClipBounds );
			}else{
				g.FillRectangle(Brushes.White,g.VisibleClipBounds );
			}
		
			// Both text boxes are refreshed on every call, in all three view modes, from arrays
			// indexed by view_floor.
			textWeight.Text=w_weight[view_floor].ToString() ;
			textFloor.Text =w_floor[(int)view_floor].ToString() ;
			// Plan view: x runs right and y runs up, and members are chosen by comparing their z
			// ends with entries of w_floor.
			if(view_mode==0){
				// The Gx/Gy and Sx/Sy entries for a level sit at index view_floor+1. They are read
				// only when view_floor is at most floor_number.
				if(view_floor<=floor_number){
					// Each point is marked with an X made of two 20-pixel diagonals centred on it.
					// The X is skipped when both coordinates are 0.0001 or less, so a point at the
					// origin is not drawn. Example: Gx=2, view_size=50 and px0=40 centre the X at
					// screen x 140.
					if(Gx[view_floor+1]>0.0001 || Gy[view_floor+1]>0.0001){
						g.DrawLine(pen_w2,px0+(int)(Gx[view_floor+1]*view_size)-10,py0-(int)(Gy[view_floor+1]*view_size)-10,px0+(int)(Gx[view_floor+1]*view_size)+10,py0-(int)(Gy[view_floor+1]*view_size)+10);
						g.DrawLine(pen_w2,px0+(int)(Gx[view_floor+1]*view_size)-10,py0-(int)(Gy[view_floor+1]*view_size)+10,px0+(int)(Gx[view_floor+1]*view_size)+10,py0-(int)(Gy[view_floor+1]*view_size)-10);
						
					}
					// The S point gets the same X marker, drawn in pen_w_xy so the two points can
					// be told apart.
					if(Sx[view_floor+1]>0.0001 ||Sy[view_floor+1]>0.0001){
						g.DrawLine(pen_w_xy,px0+(int)(Sx[view_floor+1]*view_size)-10,py0-(int)(Sy[view_floor+1]*view_size)-10,px0+(int)(Sx[view_floor+1]*view_size)+10,py0-(int)(Sy[view_floor+1]*view_size)+10);
						g.DrawLine(pen_w_xy,px0+(int)(Sx[view_floor+1]*view_size)-10,py0-(int)(Sy[view_floor+1]*view_size)+10,px0+(int)(Sx[view_floor+1]*view_size)+10,py0-(int)(Sy[view_floor+1]*view_size)-10);
					}
				}
				// The module grid draws 200 lines each way, spaced module/2 model units apart,
				// alternating solid (even i) and dotted (odd i). With module=1 and view_size=100
				// the spacing is 50 pixels, so line i=2 is solid and lies 100 pixels from the
				// origin.
				if(module_select){
					for(int i=0;i<200;i++){
						if(i%2==1){
							pen1.DashStyle=System.Drawing.Drawing2D.DashStyle.Dot;
						}else{
							pen1.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid;
						}
						// Horizontal lines run right to a fixed 3000-pixel edge and vertical lines
						// run up to pixel row 0, so the grid covers only the area above and to the
						// right of (px0, py0).
						g.DrawLine(pen1,px0,py0-(int)(i*module/2.0*view_size),3000,py0-(int)(i*module/2.0*view_size));
						g.DrawLine(pen1,px0+(int)(i*module/2.0*view_size),py0,px0+(int)(i*module/2.0*view_size),0);
					}
				}
				// Base lines come from the 1-based bx and by tables. Each line is labelled in red
				// with its coordinate value at the axis edge.
				if(base_select){
					for(int i=1;i<=bx_N;i++){
						g.DrawLine(pen1_red,px0+(int)(bx[i]*view_size),py0,px0+(int)(bx[i]*view_size),0);
						g.DrawString (bx[i].ToString(),fnt,Brushes.Red,px0+(int)(bx[i]*view_size),py0);
					}
					for(int i=1;i<=by_N;i++){
						g.DrawLine(pen1_red,px0,py0-(int)(by[i]*view_size),3000,py0-(int)(by[i]*view_size));
						g.DrawString (by[i].ToString(),fnt,Brushes.Red,px0,py0-(int)(by[i]*view_size));
					}
				}
				// Highlights the one selected element. The element code chooses which array family
				// selected_N indexes, and an entry whose exist flag is false draws nothing. A code
				// that matches no case gets no highlight.
				if(selected_N>0){
					switch(element){
						// Code 1 draws a 40-pixel circle around the first end point of an f
						// member. Code 2 draws the whole f member as a line.
						case 1:
                            if (f_exist[selected_N] == true)
                            {
                                g.DrawEllipse(pen_c_selected, px0 + (int)(f_x1[selected_N] * view_size) - 20, py0 - (int)(f_y1[selected_N] * view_size) - 20, 40, 40);
                            }

							break;
						
						case 2:
                            if (f_exist[selected_N] == true)
                            {
                                g.DrawLine(pen_f_selected, px0 + (int)(f_x1[selected_N] * view_size), py0 - (int)(f_y1[selected_N] * view_size), px0 + (int)(f_x2[selected_N] * view_size), py0 - (int)(f_y2[selected_N] * view_size));
                            }

							break;
						case 3:
							if(w_exist[selected_N]==true){
								g.DrawLine(pen_w_selected ,px0+(int)(w_x1[selected_N]*view_size),py0-(int)(w_y1[selected_N]*view_size),px0+(int)(w_x2[selected_N]*view_size),py0-(int)(w_y2[selected_N]*view_size));
							}
							break;
						// Codes 4 (w arrays) and 11 (w2 arrays) draw an X across the bounding box
						// of the two end points. This matches how members lying flat on a level
						// are drawn further down.
						case 4:
							if(w_exist[selected_N]==true){
								g.DrawLine(pen_fl_selected ,px0+(int)(w_x1[selected_N]*view_size),py0-(int)(w_y1[selected_N]*view_size),px0+(int)(w_x2[selected_N]*view_size),py0-(int)(w_y2[selected_N]*view_size));
								g.DrawLine(pen_fl_selected ,px0+(int)(w_x2[selected_N]*view_size),py0-(int)(w_y1[selected_N]*view_size),px0+(int)(w_x1[selected_N]*view_size),py0-(int)(w_y2[selected_N]*view_size));
							}
							break;
						case 11:
							if(w2_exist[selected_N]==true){
								g.DrawLine(pen_fl_selected ,px0+(int)(w2_x1[selected_N]*view_size),py0-(int)(w2_y1[selected_N]*view_size),px0+(int)(w2_x2[selected_N]*view_size),py0-(int)(w2_y2[selected_N]*view_size));
								g.DrawLine(pen_fl_selected ,px0+(int)(w2_x2[selected_N]*view_size),py0-(int)(w2_y1[selected_N]*view_size),px0+(int)(w2_x1[selected_N]*view_size),py0-(int)(w2_y2[selected_N]*view_size));
							}
							break;
						// The brace highlight is drawn 25 px beside the member: below it when y1
						// equals y2, to the left of it otherwise. That is the same side as the
						// brace triangle drawn later, so the highlight does not hide the member.
						case 5:
							if(b_exist[selected_N]==true){
								if(b_y1[selected_N]==b_y2[selected_N]){
									g.DrawLine(pen_b_selected ,px0+(int)(b_x1[selected_N]*view_size),py0+25-(int)(b_y1[selected_N]*view_size),px0+(int)(b_x2[selected_N]*view_size),py0+25-(int)(b_y2[selected_N]*view_size));
								}else{
									g.DrawLine(pen_b_selected ,px0-25+(int)(b_x1[selected_N]*view_size),py0-(int)(b_y1[selected_N]*view_size),px0-25+(int)(b_x2[selected_N]*view_size),py0-(int)(b_y2[selected_N]*view_size));
								}
								
							}
							break;
						case 6:
							if(w2_exist[selected_N]==true){
								g.DrawLine(pen_w2_selected ,px0+(int)(w2_x1[selected_N]*view_size),py0-(int)(w2_y1[selected_N]*view_size),px0+(int)(w2_x2[selected_N]*view_size),py0-(int)(w2_y2[selected_N]*view_size));
							}
							break;
						case 7:
							if(s_exist[selected_N]==true){
								g.DrawLine(pen_s_selected,px0+(int)(s_x1[selected_N]*view_size),py0-(int)(s_y1[selected_N]*view_size),px0+(int)(s_x2[selected_N]*view_size),py0-(int)(s_y2[selected_N]*view_size));
							}
							break;
						// Damper highlights use a 15 px offset: above the member when y1 equals
						// y2, to its right otherwise. This matches the side where the damper glyph
						// is drawn.
						case 8:
							if(d_exist[selected_N]==true){
								if(d_y1[selected_N]==d_y2[selected_N]){
									g.DrawLine(pen_d_selected ,px0+(int)(d_x1[selected_N]*view_size),py0-15-(int)(d_y1[selected_N]*view_size),px0+(int)(d_x2[selected_N]*view_size),py0-15-(int)(d_y2[selected_N]*view_size));
								}else{
									g.DrawLine(pen_d_selected ,px0+15+(int)(d_x1[selected_N]*view_size),py0-(int)(d_y1[selected_N]*view_size),px0+15+(int)(d_x2[selected_N]*view_size),py0-(int)(d_y2[selected_N]*view_size));
								}
							}
							break;
						case 10:
							if(w3_exist[selected_N]==true){
								g.DrawLine(pen_w3_selected ,px0+(int)(w3_x1[selected_N]*view_size),py0-(int)(w3_y1[selected_N]*view_size),px0+(int)(w3_x2[selected_N]*view_size),py0-(int)(w3_y2[selected_N]*view_size));
							}
							break;
					}
				}
				// A w member counts as standing on this level when one end is at
				// w_floor[view_floor] and the other end is more than 2 units higher; in plan it is
				// drawn as a line. Example: at level 3.0, z ends 3.0 and 6.0 qualify, but 3.0 and
				// 4.5 do not. A member with both ends at the level is drawn as an X across its
				// bounding box instead.
				for(int i=1;i<=w_Inc;i++){
					if(w_exist[i]==true){
						if((w_z1[i]==w_floor[(int)view_floor ] && w_z2[i]>w_floor[(int)view_floor ]+2) || (w_z2[i]==w_floor[(int)view_floor ] && w_z1[i]>w_floor[(int)view_floor ]+2)){
							g.DrawLine(pen_w,px0+(int)(w_x1[i]*view_size),py0-(int)(w_y1[i]*view_size),px0+(int)(w_x2[i]*view_size),py0-(int)(w_y2[i]*view_size));
							if(wall_show){
								// The label sits 4 px right of and 10 px above the midpoint. w2
								// and w3 labels use 20 and 30 px, so the three families stack
								// instead of overlapping.
								string_show(parm_name[w_ParmID[i]],w_x1[i],w_y1[i],w_x2[i],w_y2[i],4.0f,-10.0f,Brushes.Red ,g);
							}
						}
						if(w_z1[i]==w_floor[(int)view_floor ] && w_z2[i]==w_floor[(int)view_floor ]){
							g.DrawLine(pen_floor,px0+(int)(w_x1[i]*view_size),py0-(int)(w_y1[i]*view_size),px0+(int)(w_x2[i]*view_size),py0-(int)(w_y2[i]*view_size));
							g.DrawLine(pen_floor,px0+(int)(w_x2[i]*view_size),py0-(int)(w_y1[i]*view_size),px0+(int)(w_x1[i]*view_size),py0-(int)(w_y2[i]*view_size));
						}
					}
				}
				// Same standing and flat rules as for w, using pen_w2/pen_floor2 and green labels.
				for(int i=1;i<=w2_Inc;i++){
					if(w2_exist[i]==true){
						if((w2_z1[i]==w_floor[(int)view_floor ] && w2_z2[i]>w_floor[(int)view_floor ]+2) || (w2_z2[i]==w_floor[(int)view_floor ] && w2_z1[i]>w_floor[(int)view_floor ]+2)){
							g.DrawLine(pen_w2,px0+(int)(w2_x1[i]*view_size),py0-(int)(w2_y1[i]*view_size),px0+(int)(w2_x2[i]*view_size),py0-(int)(w2_y2[i]*view_size));
							if(wall_show){
								string_show(parm_name[w2_ParmID[i]],w2_x1[i],w2_y1[i],w2_x2[i],w2_y2[i],4.0f,-20.0f,Brushes.Green ,g);
							}
						}
						if(w2_z1[i]==w_floor[(int)view_floor ]&& w2_z2[i]==w_floor[(int)view_floor ]){
							g.DrawLine(pen_floor2,px0+(int)(w2_x1[i]*view_size),py0-(int)(w2_y1[i]*view_size),px0+(int)(w2_x2[i]*view_size),py0-(int)(w2_y2[i]*view_size));
							g.DrawLine(pen_floor2,px0+(int)(w2_x2[i]*view_size),py0-(int)(w2_y1[i]*view_size),px0+(int)(w2_x1[i]*view_size),py0-(int)(w2_y2[i]*view_size));
						}
					}
				}
				// w3 has only the standing case, so a w3 member lying flat on the level is not
				// drawn in plan.
				for(int i=1;i<=w3_Inc;i++){
					if(w3_exist[i]==true){
						if((w3_z1[i]==w_floor[(int)view_floor ] && w3_z2[i]>w_floor[(int)view_floor ]+2) || (w3_z2[i]==w_floor[(int)view_floor ] && w3_z1[i]>w_floor[(int)view_floor ]+2)){
							g.DrawLine(pen_w3,px0+(int)(w3_x1[i]*view_size),py0-(int)(w3_y1[i]*view_size),px0+(int)(w3_x2[i]*view_size),py0-(int)(w3_y2[i]*view_size));
							if(wall_show){
								string_show(parm_name[w3_ParmID[i]],w3_x1[i],w3_y1[i],w3_x2[i],w3_y2[i],4.0f,-30.0f,Brushes.Blue ,g);
							}
						}
					}
				}
				// s members appear only when they run from this level up to the next one (z1 at
				// view_floor, z2 at view_floor+1, not the reverse). Their plan length is printed
				// at the midpoint with three decimals; ends at (0,0) and (3,4) print 5.000.
				for(int i=1;i<=s_Inc;i++){
					if( s_exist[i]==true && s_z1[i]==w_floor[(int)view_floor]  && s_z2[i]==w_floor[(int)view_floor+1]){
						double l=Math.Sqrt((s_x1[i]-s_x2[i])*(s_x1[i]-s_x2[i])+(s_y1[i]-s_y2[i])*(s_y1[i]-s_y2[i]));
						g.DrawLine(pen_s,px0+(int)(s_x1[i]*view_size),py0-(int)(s_y1[i]*view_size),px0+(int)(s_x2[i]*view_size),py0-(int)(s_y2[i]*view_size));
						g.DrawString(l.ToString("F3"),fnt,Brushes.Red ,(float)(px0+(int)((s_x1[i]+s_x2[i])/2.0*view_size)),(float)(py0-(int)((s_y1[i]+s_y2[i])/2.0*view_size)));
					}
				}
				// For f members: those lying flat on the level are drawn as outlined bars, those
				// rising from it as squares, and members of the level below are drawn in pen_c0
				// for reference.
				for(int i=1;i<=f_Inc;i++){
                    if (f_exist[i] == true)
                    {
						// z1がw_floor(view_floor],z2もw_floor(view_floor]
						if(f_z1[i]==w_floor[(int)view_floor ]&& f_z2[i]==w_floor[(int)view_floor ]){
							// A member parallel to x (|Δy| below 1e-5) becomes the 6-pixel-tall
							// quadrilateral F. F[0] and F[3] always sit at the left-hand end and
							// F[1] and F[2] at the right-hand end, whichever of x1 and x2 is
							// smaller.
							if(Math.Abs(f_y2[i]-f_y1[i])<0.00001){
								// 大梁表示用位置設定
								if(f_x2[i]-f_x1[i]>0){
									// An end flag of 1 pushes that end of the bar 3 px outward
									// past the node; any other value pulls it 3 px inward.
									// Example: x1=0, x2=4, view_size=50, px0=10, f_e1=1 and f_e2=0
									// put the left corners at x 7 and the right corners at x 207.
									if(f_e1[i]==1){
										F[0]=new Point(px0 + (int)(f_x1[i] * view_size) - 3, py0 - (int)(f_y1[i] * view_size) - 3);
										F[3]=new Point(px0 + (int)(f_x1[i] * view_size) - 3, py0 - (int)(f_y1[i] * view_size) + 3);
									}else{
										F[0]=new Point(px0 + (int)(f_x1[i] * view_size) + 3, py0 - (int)(f_y1[i] * view_size) - 3);
										F[3]=new Point(px0 + (int)(f_x1[i] * view_size) + 3, py0 - (int)(f_y1[i] * view_size) + 3);
									}
									if(f_e2[i]==1){
										F[1]=new Point(px0 + (int)(f_x2[i] * view_size) + 3, py0 - (int)(f_y2[i] * view_size) - 3);
										F[2]=new Point(px0 + (int)(f_x2[i] * view_size) + 3, py0 - (int)(f_y2[i] * view_size) + 3);
									}else{
										F[1]=new Point(px0 + (int)(f_x2[i] * view_size) - 3, py0 - (int)(f_y2[i] * view_size) - 3);
										F[2]=new Point(px0 + (int)(f_x2[i] * view_size) - 3, py0 - (int)(f_y2[i] * view_size) + 3);
									}
								}else{
									if(f_e2[i]==1){
										F[0]=new Point(px0 + (int)(f_x2[i] * view_size) - 3, py0 - (int)(f_y2[i] * view_size) - 3);
										F[3]=new Point(px0 + (int)(f_x2[i] * view_size) - 3, py0 - (int)(f_y2[i] * view_size) + 3);
									}else{
										F[0]=new Point(px0 + (int)(f_x2[i] * view_size) + 3, py0 - (int)(f_y2[i] * view_size) - 3);
										F[3]=new Point(px0 + (int)(f_x2[i] * view_size) + 3, py0 - (int)(f_y2[i] * view_size) + 3);
									}
									if(f_e1[i]==1){
										F[1]=new Point(px0 + (int)(f_x1[i] * view_size) + 3, py0 - (int)(f_y1[i] * view_size) - 3);
										F[2]=new Point(px0 + (int)(f_x1[i] * view_size) + 3, py0 - (int)(f_y1[i] * view_size) + 3);
									}else{
										F[1]=new Point(px0 + (int)(f_x1[i] * view_size) - 3, py0 - (int)(f_y1[i] * view_size) - 3);
										F[2]=new Point(px0 + (int)(f_x1[i] * view_size) - 3, py0 - (int)(f_y1[i] * view_size) + 3);
									}
								}
								// DrawPolygon closes the outline F[0]→F[1]→F[2]→F[3]→F[0].
								g.DrawPolygon(pen_fb,F);
								// The section label is f_b and f_h multiplied by 1000 with no
								// decimals, so 0.3 and 0.6 give 300X600. It is white on the black
								// background and black otherwise, placed 10 px right of and 20 px
								// below the midpoint.
								if(beam_show){
									if(back_black ){
										string_show((f_b[i]*1000).ToString("F0") + "X" + (f_h[i]*1000).ToString("F0"),f_x1[i],f_y1[i],f_x2[i],f_y2[i],10.0f,20.0f,Brushes.White ,g);
									}else{
										string_show((f_b[i]*1000).ToString("F0") + "X" + (f_h[i]*1000).ToString("F0"),f_x1[i],f_y1[i],f_x2[i],f_y2[i],10.0f,20.0f,Brushes.Black ,g);	
									}
								}
							}else if(Math.Abs(f_x2[i]-f_x1[i])<0.00001){
								// A member parallel to y becomes a bar 6 px wide. F[0]/F[3] sit at
								// the lower end in model y and F[1]/F[2] at the upper end. A flag
								// of 1 extends that end 3 px past the node; any other value stops
								// it 3 px short.
								if(f_y2[i]-f_y1[i]>0){
									if(f_e1[i]==1){
										F[0]=new Point(px0 + (int)(f_x1[i] * view_size) + 3, py0 - (int)(f_y1[i] * view_size) + 3);
										F[3]=new Point(px0 + (int)(f_x1[i] * view_size) - 3, py0 - (int)(f_y1[i] * view_size) + 3);
									}else{
										F[0]=new Point(px0 + (int)(f_x1[i] * view_size) + 3, py0 - (int)(f_y1[i] * view_size) - 3);
										F[3]=new Point(px0 + (int)(f_x1[i] * view_size) - 3, py0 - (int)(f_y1[i] * view_size) - 3);
									}
									if(f_e2[i]==1){
										F[1]=new Point(px0 + (int)(f_x2[i] * view_size) + 3, py0 - (int)(f_y2[i] * view_size) - 3);
										F[2]=new Point(px0 + (int)(f_x2[i] * view_size) - 3, py0 - (int)(f_y2[i] * view_size) - 3);
									}else{
										F[1]=new Point(px0 + (int)(f_x2[i] * view_size) + 3, py0 - (int)(f_y2[i] * view_size) + 3);
										F[2]=new Point(px0 + (int)(f_x2[i] * view_size) - 3, py0 - (int)(f_y2[i] * view_size) + 3);
									}
								}else{
									// Here y2 is below y1, so f_e2 governs the lower end and f_e1
									// governs the upper end.
									if(f_e2[i]==1){
										F[0]=new Point(px0 + (int)(f_x2[i] * view_size) + 3, py0 - (int)(f_y2[i] * view_size) + 3);
										F[3]=new Point(px0 + (int)(f_x2[i] * view_size) - 3, py0 - (int)(f_y2[i] * view_size) + 3);
									}else{
										F[0]=new Point(px0 + (int)(f_x2[i] * view_size) + 3, py0 - (int)(f_y2[i] * view_size) - 3);
										F[3]=new Point(px0 + (int)(f_x2[i] * view_size) - 3, py0 - (int)(f_y2[i] * view_size) - 3);
									}
									if(f_e1[i]==1){
										F[1]=new Point(px0 + (int)(f_x1[i] * view_size) + 3, py0 - (int)(f_y1[i] * view_size) - 3);
										F[2]=new Point(px0 + (int)(f_x1[i] * view_size) - 3, py0 - (int)(f_y1[i] * view_size) - 3);
									}else{
										F[1]=new Point(px0 + (int)(f_x1[i] * view_size) + 3, py0 - (int)(f_y1[i] * view_size) + 3);
										F[2]=new Point(px0 + (int)(f_x1[i] * view_size) - 3, py0 - (int)(f_y1[i] * view_size) + 3);
									}
								}
								g.DrawPolygon(pen_fb,F);
								if(beam_show){
									if(back_black ){
										string_show((f_b[i]*1000).ToString("F0") + "X" + (f_h[i]*1000).ToString("F0"),f_x1[i],f_y1[i],f_x2[i],f_y2[i],10.0f,20.0f,Brushes.White ,g);
									}else{
										string_show((f_b[i]*1000).ToString("F0") + "X" + (f_h[i]*1000).ToString("F0"),f_x1[i],f_y1[i],f_x2[i],f_y2[i],10.0f,20.0f,Brushes.Black ,g);	
									}
								}							}else{
								// A flat member that runs along neither x nor y is drawn as a
								// plain line, with no bar and no section label.
								g.DrawLine(pen_f,px0+(int)(f_x1[i]*view_size),py0-(int)(f_y1[i]*view_size),px0+(int)(f_x2[i]*view_size),py0-(int)(f_y2[i]*view_size));
							}
						}
						// A member whose z ends differ and whose first end z1 is on this level
						// gets a 16×16 square at (x1, y1). Only z1 is compared with the level
						// here.
						if(f_z1[i]!=f_z2[i] && f_z1[i]==w_floor[(int)view_floor ]){
							pen_c.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid ;
							// 柱表示用
							g.DrawRectangle (pen_c,px0+(int)(f_x1[i]*view_size)-8,py0-(int)(f_y1[i]*view_size)-8,16,16);

							// Joint names: f_SParmID1 is printed 8 px right of and 8 px below the
							// node, and f_SParmID2 is printed 15 px above it.
							if(joint_show){
								//柱継手表示用
								g.DrawString(parm_name[f_SParmID1[i]],fnt,Brushes.Blue ,px0+ 8 +(int)(f_x1[i]*view_size),py0+ 8 -(int)(f_y1[i]*view_size));
								g.DrawString(parm_name[f_SParmID2[i]],fnt,Brushes.Blue ,px0 +8 +(int)(f_x1[i]*view_size),py0-15-(int)(f_y1[i]*view_size));
							}
						}
						// A 30 px circle is added when the member skips the next level and reaches
						// w_floor[view_floor+2] or w_floor[view_floor+3].
						if(f_z1[i]!=f_z2[i] && f_z1[i]==w_floor[(int)view_floor ]){
							if(f_z2[i]==w_floor[(int)view_floor+2 ]||f_z2[i]==w_floor[(int)view_floor+3 ]){
								pen_c_cont.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid ;
								g.DrawEllipse (pen_c_cont,px0+(int)(f_x1[i]*view_size)-15,py0-(int)(f_y1[i]*view_size)-15,30,30);
							}
						}
						// Reference marks for the level below are drawn only when there is one,
						// that is when view_floor > 0.
						if(view_floor>0){
							if(view_floor<=floor_number){
									// A member arriving at this level from below (z2 on this
									// level) gets a pen_c0 square.
									if(f_z1[i]!=f_z2[i] && f_z2[i]==w_floor[(int)view_floor ]){
									g.DrawRectangle (pen_c0,px0+(int)(f_x1[i]*view_size)-8,py0-(int)(f_y1[i]*view_size)-8,16,16);
								}
								// A member that starts one level down and passes through this
								// level (z2 at view_floor+1 or view_floor+2) gets both a pen_c0
								// square and a circle.
								if(f_z1[i]!=f_z2[i] && f_z1[i]==w_floor[(int)view_floor-1 ]){
									if(f_z2[i]==w_floor[(int)view_floor+1 ]||f_z2[i]==w_floor[(int)view_floor+2 ]){
									g.DrawRectangle (pen_c0,px0+(int)(f_x1[i]*view_size)-8,py0-(int)(f_y1[i]*view_size)-8,16,16);
									}
									if(f_z2[i]==w_floor[(int)view_floor+1 ]||f_z2[i]==w_floor[(int)view_floor+2 ]){
										pen_c_cont.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid ;
										g.DrawEllipse (pen_c_cont,px0+(int)(f_x1[i]*view_size)-15,py0-(int)(f_y1[i]*view_size)-15,30,30);
									}
								}
								// f members lying flat on the level below are drawn as thin pen_c0
								// lines under the current plan.
								if(f_z1[i]==w_floor[(int)view_floor-1 ] && f_z2[i]==w_floor[(int)view_floor-1 ]){
									g.DrawLine(pen_c0,px0+(int)(f_x1[i]*view_size),py0-(int)(f_y1[i]*view_size),px0+(int)(f_x2[i]*view_size),py0-(int)(f_y2[i]*view_size));
								}
							}else{
								// floor_number+1以上の場合
								int ii;
								// Above floor_number, the level below is found by value. ii
								// becomes the first index in 0..floor_number whose level is higher
								// than the viewed one, or floor_number+1 if none is, and ii-1 is
								// then used as the level below. Example: w_floor 0, 3, 6, 9 with
								// floor_number 3 and w_floor[4] = 4.5 stops at ii = 2, so the
								// reference level is 3.
								for(ii=0;ii<=floor_number ;ii++){
									if(w_floor[ii]>w_floor[view_floor]){
										break;
									}
								}
								// A member starting at that level gets a pen_c0 square; its
								// starting end is z1 if it is stored bottom-up and z2 if stored
								// top-down.
								if((f_z1[i]<f_z2[i] && f_z1[i]==w_floor[ii-1]) || (f_z1[i]>f_z2[i] && f_z2[i]==w_floor[ii-1])){
									g.DrawRectangle (pen_c0,px0+(int)(f_x1[i]*view_size)-8,py0-(int)(f_y1[i]*view_size)-8,16,16);
								}
								// A bottom-up member from w_floor[ii-1] to w_floor[ii+1] spans the
								// viewed height, so it also gets a circle.
								if((f_z1[i]<f_z2[i] && f_z1[i]==w_floor[ii-1]) && f_z2[i]==w_floor[ii+1]  ){
									g.DrawRectangle (pen_c0,px0+(int)(f_x1[i]*view_size)-8,py0-(int)(f_y1[i]*view_size)-8,16,16);
									pen_c_cont.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid ;
									g.DrawEllipse (pen_c_cont,px0+(int)(f_x1[i]*view_size)-15,py0-(int)(f_y1[i]*view_size)-15,30,30);
								}
								if(f_z1[i]==w_floor[ii-1] && f_z2[i]==w_floor[ii-1]){
									g.DrawLine(pen_c0,px0+(int)(f_x1[i]*view_size),py0-(int)(f_y1[i]*view_size),px0+(int)(f_x2[i]*view_size),py0-(int)(f_y2[i]*view_size));
								}

							}
						}
                    }
				}
				// b members that span from this level to the next, stored in either direction, are
				// drawn as a triangle offset to one side of the member.
				for(int i=1;i<=b_Inc;i++){
					if(b_exist[i]==true){
						if((b_z1[i]==w_floor[(int)view_floor] && b_z2[i]==w_floor[(int)view_floor+1]) || (b_z2[i]==w_floor[(int)view_floor ] && b_z1[i]==w_floor[(int)view_floor+1])){
							// For a member whose x ends differ, B[0] and B[1] sit 15 px below the
							// two ends and B[2] sits 25 px below the end with the larger z.
							// Example: z1 < z2 puts B[2] under (x2, y2), so the wide corner of the
							// triangle marks the upper end.
							if(b_x1[i]!=b_x2[i]){
								B[0]=new Point(px0+(int)(b_x1[i]*view_size),py0-(int)(b_y1[i]*view_size)+15);
								B[1]=new Point(px0+(int)(b_x2[i]*view_size),py0-(int)(b_y2[i]*view_size)+15);
								if(b_z1[i]<b_z2[i]){
									B[2]=new Point(px0+(int)(b_x2[i]*view_size),py0-(int)(b_y2[i]*view_size)+25);
								}else{
									B[2]=new Point(px0+(int)(b_x1[i]*view_size),py0-(int)(b_y1[i]*view_size)+25);
								}
							}else{
								// When x1 equals x2, the same scheme is shifted 15 px and 25 px to
								// the left instead of downward.
								B[0]=new Point(px0+(int)(b_x1[i]*view_size)-15,py0-(int)(b_y1[i]*view_size));
								B[1]=new Point(px0+(int)(b_x2[i]*view_size)-15,py0-(int)(b_y2[i]*view_size));
								if(b_z1[i]<b_z2[i]){
									B[2]=new Point(px0+(int)(b_x2[i]*view_size)-25,py0-(int)(b_y2[i]*view_size));
								}else{
									B[2]=new Point(px0+(int)(b_x1[i]*view_size)-25,py0-(int)(b_y1[i]*view_size));
								}
							}
							g.DrawPolygon(pen_b,B);
						}
					}
				}
				// ダンパー表示
				for(int i=1;i<=d_Inc;i++){
					if(d_exist[i]==true){
						// Same level-span test as for b members.
						if((d_z1[i]==w_floor[(int)view_floor] && d_z2[i]==w_floor[(int)view_floor+1]) || (d_z2[i]==w_floor[(int)view_floor ] && d_z1[i]==w_floor[(int)view_floor+1])){
							// The glyph is built from the member's ends and its midpoint. D1 is
							// drawn open, so its four corners give three sides of a 20×10 px box
							// 10–20 px above the midpoint. D2 and D3 run from the two ends up
							// toward the box, and D4 is a 10 px tick through its centre. When x1 >
							// x2 the ends swap so that D2 still starts at the left end.
							if(d_x1[i]<d_x2[i]){
								D1[0]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)-10,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-20);
								D1[1]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+10,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-20);
								D1[2]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+10,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-10);
								D1[3]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)-10,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-10);
								D2[0]=new Point(px0+(int)(d_x1[i]*view_size),py0-(int)(d_y1[i]*view_size));
								D2[1]=new Point(px0+(int)(d_x1[i]*view_size)+5,py0-(int)(d_y1[i]*view_size)-15);
								D2[2]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size),py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-15);
								D3[0]=new Point(px0+(int)(d_x2[i]*view_size),py0-(int)(d_y1[i]*view_size));
								D3[1]=new Point(px0+(int)(d_x2[i]*view_size)-5,py0-(int)(d_y1[i]*view_size)-15);
								D3[2]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+10,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-15);
								D4[0]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size),py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-20);
								D4[1]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size),py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-10);
							}else if(d_x1[i]>d_x2[i]){
								D1[0]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)-10,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-20);
								D1[1]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+10,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-20);
								D1[2]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+10,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-10);
								D1[3]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)-10,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-10);
								D2[0]=new Point(px0+(int)(d_x2[i]*view_size),py0-(int)(d_y1[i]*view_size));
								D2[1]=new Point(px0+(int)(d_x2[i]*view_size)+5,py0-(int)(d_y1[i]*view_size)-15);
								D2[2]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size),py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-15);
								D3[0]=new Point(px0+(int)(d_x1[i]*view_size),py0-(int)(d_y1[i]*view_size));
								D3[1]=new Point(px0+(int)(d_x1[i]*view_size)-5,py0-(int)(d_y1[i]*view_size)-15);
								D3[2]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+10,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-15);
								D4[0]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size),py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-20);
								D4[1]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size),py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-10);
							}else if(d_y1[i]<d_y2[i]){
								D1[0]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+20,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-10);
								D1[1]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+20,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)+10);
								D1[2]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+10,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)+10);
								D1[3]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+10,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-10);
								D2[0]=new Point(px0+(int)(d_x1[i]*view_size),py0-(int)(d_y1[i]*view_size));
								D2[1]=new Point(px0+(int)(d_x1[i]*view_size)+15,py0-(int)(d_y1[i]*view_size)-5);
								D2[2]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+15,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)+10);
								D3[0]=new Point(px0+(int)(d_x1[i]*view_size),py0-(int)(d_y2[i]*view_size));
								D3[1]=new Point(px0+(int)(d_x1[i]*view_size)+15,py0-(int)(d_y2[i]*view_size)+5);
								D3[2]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+15,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size));
								D4[0]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+20,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size));
								D4[1]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+10,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size));
							}else if(d_y1[i]>d_y2[i]){
								D1[0]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+20,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-10);
								D1[1]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+20,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)+10);
								D1[2]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+10,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)+10);
								D1[3]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+10,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)-10);
								D2[0]=new Point(px0+(int)(d_x1[i]*view_size),py0-(int)(d_y2[i]*view_size));
								D2[1]=new Point(px0+(int)(d_x1[i]*view_size)+15,py0-(int)(d_y2[i]*view_size)-5);
								D2[2]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+15,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size)+10);
								D3[0]=new Point(px0+(int)(d_x1[i]*view_size),py0-(int)(d_y1[i]*view_size));
								D3[1]=new Point(px0+(int)(d_x1[i]*view_size)+15,py0-(int)(d_y1[i]*view_size)+5);
								D3[2]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+15,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size));
								D4[0]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+20,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size));
								D4[1]=new Point(px0+(int)((d_x1[i]+d_x2[i])/2.0*view_size)+10,py0-(int)((d_y1[i]+d_y2[i])/2.0*view_size));
							}
							// DrawLines leaves each shape open, unlike the DrawPolygon used for
							// the b triangle.
							g.DrawLines(pen_b,D1);
							g.DrawLines(pen_b,D2);
							g.DrawLines(pen_b,D3);
							g.DrawLines(pen_b,D4);
						}
					}
				}
				// While a member is being made, a 10 px circle marks the last picked point and a
				// rubber-band line runs to the mouse. now_x/now_y are already in pixels, while
				// last_sx/last_sy are in model units.
				if(make && mouse_selected ){
					g.DrawEllipse(pen_selected ,px0+(int)(last_sx*view_size)-5,py0-(int)(last_sy*view_size)-5,10,10);
					g.DrawLine(pen_selected ,px0+(int)(last_sx*view_size),py0-(int)(last_sy*view_size),now_x,now_y);
				}
				g.Dispose ();
			}else if(view_mode==1){
				// Vertical module lines stop at the top level w_floor[floor_number]. Horizontal
				// lines are drawn at the levels, out to a fixed 10000 px.
				if(module_select){
					for(int i=0;i<200;i++){
						if(i%2==1){
							pen1.DashStyle=System.Drawing.Drawing2D.DashStyle.Dot;
						}else{
							pen1.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid;
						}
						g.DrawLine(pen1,px0+(int)(i*module/2.0*view_size),py0,px0+(int)(i*module/2.0*view_size),py0-(int)(w_floor[floor_number]*view_size));
					}
					// This loop covers levels 0 to floor_number-1, and the top level is drawn
					// after it; all of these lines are solid.
					for(int i=0;i<floor_number;i++){
						pen1.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid;
						g.DrawLine(pen1,px0,py0-(int)(w_floor[i]*view_size),10000,py0-(int)(w_floor[i]*view_size));
					}
					pen1.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid;
					g.DrawLine(pen1,px0,py0-(int)(w_floor[floor_number]*view_size),10000,py0-(int)(w_floor[floor_number]*view_size));
				}
				// Base lines are bx along the horizontal axis and bz heights along the vertical
				// axis.
				if(base_select){
					for(int i=1;i<=bx_N;i++){
						g.DrawLine(pen1_red,px0+(int)(bx[i]*view_size),py0,px0+(int)(bx[i]*view_size),py0-(int)(w_floor[floor_number]*view_size));
						g.DrawString (bx[i].ToString(),fnt,Brushes.Red,px0+(int)(bx[i]*view_size),py0);
					}
					for(int i=1;i<=bz_N;i++){
						g.DrawLine(pen1_red,px0,py0-(int)(bz[i]*view_size),10000	,py0-(int)(bz[i]*view_size));
						g.DrawString (bz[i].ToString(),fnt,Brushes.Red,px0,py0-(int)(bz[i]*view_size));
					}
				}
				// In section, highlights use z as the vertical coordinate. Codes 1 and 2 both draw
				// the whole f member, codes 3, 4, 6 and 10 draw an X, and code 5 draws a line.
				// Codes 7, 8 and 11 give no highlight in this view.
				if(selected_N>0){
					switch(element){
						case 1:
						case 2:
						if(f_exist[selected_N]==true){
							g.DrawLine(pen_f_selected ,px0+(int)(f_x1[selected_N]*view_size),py0-(int)(f_z1[selected_N]*view_size),px0+(int)(f_x2[selected_N]*view_size),py0-(int)(f_z2[selected_N]*view_size));
						}
						break;
						case 3:
							if(w_exist[selected_N]==true){
								g.DrawLine(pen_w_selected ,px0+(int)(w_x1[selected_N]*view_size),py0-(int)(w_z1[selected_N]*view_size),px0+(int)(w_x2[selected_N]*view_size),py0-(int)(w_z2[selected_N]*view_size));
								g.DrawLine(pen_w_selected ,px0+(int)(w_x2[selected_N]*view_size),py0-(int)(w_z1[selected_N]*view_size),px0+(int)(w_x1[selected_N]*view_size),py0-(int)(w_z2[selected_N]*view_size));
							}
						break;
						case 4:
							if(w_exist[selected_N]==true){
								g.DrawLine(pen_fl_selected ,px0+(int)(w_x1[selected_N]*view_size),py0-(int)(w_z1[selected_N]*view_size),px0+(int)(w_x2[selected_N]*view_size),py0-(int)(w_z2[selected_N]*view_size));
								g.DrawLine(pen_fl_selected ,px0+(int)(w_x2[selected_N]*view_size),py0-(int)(w_z1[selected_N]*view_size),px0+(int)(w_x1[selected_N]*view_size),py0-(int)(w_z2[selected_N]*view_size));
							}
							break;
						case 5:
							if(b_exist[selected_N]==true){
								g.DrawLine(pen_fl_selected ,px0+(int)(b_x1[selected_N]*view_size),py0-(int)(b_z1[selected_N]*view_size),px0+(int)(b_x2[selected_N]*view_size),py0-(int)(b_z2[selected_N]*view_size));
							}
							break;
						case 6:
						if(w2_exist[selected_N]==true){
							g.DrawLine(pen_w2_selected ,px0+(int)(w2_x1[selected_N]*view_size),py0-(int)(w2_z1[selected_N]*view_size),px0+(int)(w2_x2[selected_N]*view_size),py0-(int)(w2_z2[selected_N]*view_size));
							g.DrawLine(pen_w2_selected ,px0+(int)(w2_x2[selected_N]*view_size),py0-(int)(w2_z1[selected_N]*view_size),px0+(int)(w2_x1[selected_N]*view_size),py0-(int)(w2_z2[selected_N]*view_size));
						}
						break;
						case 10:
							if(w3_exist[selected_N]==true){
								g.DrawLine(pen_w3_selected ,px0+(int)(w3_x1[selected_N]*view_size),py0-(int)(w3_z1[selected_N]*view_size),px0+(int)(w3_x2[selected_N]*view_size),py0-(int)(w3_z2[selected_N]*view_size));
								g.DrawLine(pen_w3_selected ,px0+(int)(w3_x2[selected_N]*view_size),py0-(int)(w3_z1[selected_N]*view_size),px0+(int)(w3_x1[selected_N]*view_size),py0-(int)(w3_z2[selected_N]*view_size));
							}
						
						break;
					}
				}
				for(int i=1;i<=w_Inc;i++){
					// Walls in the plane are drawn as an X across the x–z box of their ends.
					// Labels sit 8 px right of the midpoint, shifted 0, 10 and 20 px down for w,
					// w2 and w3.
					if(w_exist[i]==true && Math.Abs(w_y1[i]-view_y)<0.001 && Math.Abs(w_y2[i]-view_y)<0.001){
						g.DrawLine(pen_w_xy,px0+(int)(w_x1[i]*view_size),py0-(int)(w_z1[i]*view_size),px0+(int)(w_x2[i]*view_size),py0-(int)(w_z2[i]*view_size));
						g.DrawLine(pen_w_xy,px0+(int)(w_x2[i]*view_size),py0-(int)(w_z1[i]*view_size),px0+(int)(w_x1[i]*view_size),py0-(int)(w_z2[i]*view_size));
						if(wall_show){
							g.DrawString(parm_name[w_ParmID[i]],fnt,Brushes.Red ,px0+ 8 +(int)((w_x1[i]+w_x2[i])/2.0*view_size),py0-(int)((w_z1[i]+w_z2[i])/2.0*view_size));
						}
					}
				}
				for(int i=1;i<=w2_Inc;i++){
					if(w2_exist[i]==true && Math.Abs(w2_y1[i]-view_y)<0.001 && Math.Abs(w2_y2[i]-view_y)<0.001){
						g.DrawLine(pen_w2_xy,px0+(int)(w2_x1[i]*view_size),py0-(int)(w2_z1[i]*view_size),px0+(int)(w2_x2[i]*view_size),py0-(int)(w2_z2[i]*view_size));
						g.DrawLine(pen_w2_xy,px0+(int)(w2_x2[i]*view_size),py0-(int)(w2_z1[i]*view_size),px0+(int)(w2_x1[i]*view_size),py0-(int)(w2_z2[i]*view_size));
						if(wall_show){
							g.DrawString(parm_name[w2_ParmID[i]],fnt,Brushes.Green ,px0+ 8 +(int)((w2_x1[i]+w2_x2[i])/2.0*view_size),py0+ 10 -(int)((w2_z1[i]+w2_z2[i])/2.0*view_size));
						}
					}
				}
				for(int i=1;i<=w3_Inc;i++){
					if(w3_exist[i]==true && Math.Abs(w3_y1[i]-view_y)<0.001 && Math.Abs(w3_y2[i]-view_y)<0.001){
						g.DrawLine(pen_w3_xy,px0+(int)(w3_x1[i]*view_size),py0-(int)(w3_z1[i]*view_size),px0+(int)(w3_x2[i]*view_size),py0-(int)(w3_z2[i]*view_size));
						g.DrawLine(pen_w3_xy,px0+(int)(w3_x2[i]*view_size),py0-(int)(w3_z1[i]*view_size),px0+(int)(w3_x1[i]*view_size),py0-(int)(w3_z2[i]*view_size));
						if(wall_show){
							g.DrawString(parm_name[w3_ParmID[i]],fnt,Brushes.Blue ,px0+ 8 +(int)((w3_x1[i]+w3_x2[i])/2.0*view_size),py0+ 20 -(int)((w3_z1[i]+w3_z2[i])/2.0*view_size));
						}
					}
				}
				for(int i=1;i<=f_Inc;i++){
					// Every f member in the plane is drawn as a plain line; only members whose z
					// ends differ also get joint labels.
					if(f_exist[i]==true && Math.Abs(f_y1[i]-view_y)<0.001 && Math.Abs(f_y2[i]-view_y)<0.001){
						if(f_z1[i]!=f_z2[i]){
							g.DrawLine(pen_f,px0+(int)(f_x1[i]*view_size),py0-(int)(f_z1[i]*view_size),px0+(int)(f_x2[i]*view_size),py0-(int)(f_z2[i]*view_size));
							if(joint_show){
								//柱継手表示
								if(f_z1[i]<f_z2[i]){
									g.DrawString(parm_name[f_SParmID1[i]],fnt,Brushes.Blue ,px0+ 8 +(int)(f_x1[i]*view_size),py0- 10 -(int)(f_z1[i]*view_size));
									g.DrawString(parm_name[f_SParmID2[i]],fnt,Brushes.Blue ,px0+ 8 +(int)(f_x2[i]*view_size),py0+  5 -(int)(f_z2[i]*view_size));
								}else{
									g.DrawString(parm_name[f_SParmID1[i]],fnt,Brushes.Blue ,px0+ 8 +(int)(f_x1[i]*view_size),py0+  5 -(int)(f_z1[i]*view_size));
									g.DrawString(parm_name[f_SParmID2[i]],fnt,Brushes.Blue ,px0+ 8 +(int)(f_x2[i]*view_size),py0- 10 -(int)(f_z2[i]*view_size));
								}
							}

						}else{
							g.DrawLine(pen_f,px0+(int)(f_x1[i]*view_size),py0-(int)(f_z1[i]*view_size),px0+(int)(f_x2[i]*view_size),py0-(int)(f_z2[i]*view_size));

						}
					}
				}
				// b members in the plane are shown as a straight line, with no triangle.
				for(int i=1;i<=b_Inc;i++){
					if(b_exist[i]==true && Math.Abs(b_y1[i]-view_y)<0.001 && Math.Abs(b_y2[i]-view_y)<0.001){
						g.DrawLine(pen_b_xy,px0+(int)(b_x1[i]*view_size),py0-(int)(b_z1[i]*view_size),px0+(int)(b_x2[i]*view_size),py0-(int)(b_z2[i]*view_size));
					}
				}

				
				// In this view last_sy is placed on the vertical (z) axis of the rubber band.
				if(make && mouse_selected ){
					g.DrawEllipse(pen_selected ,px0+(int)(last_sx*view_size)-5,py0-(int)(last_sy*view_size)-5,10,10);
					g.DrawLine(pen_selected ,px0+(int)(last_sx*view_size),py0-(int)(last_sy*view_size),now_x,now_y);
				}
			}else{
				// Any other view_mode draws the Y–Z section at x = view_x, with y running right.
				// It repeats the X–Z rules with y in place of x and by in place of bx.
				if(module_select){
					for(int i=0;i<200;i++){
						if(i%2==1){
							pen1.DashStyle=System.Drawing.Drawing2D.DashStyle.Dot;
						}else{
							pen1.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid;
						}
						g.DrawLine(pen1,px0+(int)(i*module/2.0*view_size),py0,px0+(int)(i*module/2.0*view_size),py0-(int)(w_floor[floor_number]*view_size));
					}
					for(int i=0;i<floor_number;i++){
						pen1.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid;
						g.DrawLine(pen1,px0,py0-(int)(w_floor[i]*view_size),10000,py0-(int)(w_floor[i]*view_size));
					}
					pen1.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid;
					g.DrawLine(pen1,px0,py0-(int)(w_floor[floor_number]*view_size),10000,py0-(int)(w_floor[floor_number]*view_size));
				}
				if(base_select){
					for(int i=1;i<=by_N;i++){
						g.DrawLine(pen1_red,px0+(int)(by[i]*view_size),py0,px0+(int)(by[i]*view_size),py0-(int)(w_floor[floor_number]*view_size));
						g.DrawString (by[i].ToString(),fnt,Brushes.Red,px0+(int)(by[i]*view_size),py0);
					}
					for(int i=1;i<=bz_N;i++){
						g.DrawLine(pen1_red,px0,py0-(int)(bz[i]*view_size),10000	,py0-(int)(bz[i]*view_size));
						g.DrawString (bz[i].ToString(),fnt,Brushes.Red,px0,py0-(int)(bz[i]*view_size));
					}
				}
				// Same highlight codes as in the X–Z section, measured with y and z.
				if(selected_N>0){
					switch(element){
						case 1:
						case 2:
							if(f_exist[selected_N]==true){
								g.DrawLine(pen_f_selected ,px0+(int)(f_y1[selected_N]*view_size),py0-(int)(f_z1[selected_N]*view_size),px0+(int)(f_y2[selected_N]*view_size),py0-(int)(f_z2[selected_N]*view_size));
							}
							break;
						case 3:
							if(w_exist[selected_N]==true){
								g.DrawLine(pen_w_selected ,px0+(int)(w_y1[selected_N]*view_size),py0-(int)(w_z1[selected_N]*view_size),px0+(int)(w_y2[selected_N]*view_size),py0-(int)(w_z2[selected_N]*view_size));
								g.DrawLine(pen_w_selected ,px0+(int)(w_y2[selected_N]*view_size),py0-(int)(w_z1[selected_N]*view_size),px0+(int)(w_y1[selected_N]*view_size),py0-(int)(w_z2[selected_N]*view_size));
							}
							break;
						case 4:
							if(w_exist[selected_N]==true){
								g.DrawLine(pen_fl_selected ,px0+(int)(w_y1[selected_N]*view_size),py0-(int)(w_z1[selected_N]*view_size),px0+(int)(w_y2[selected_N]*view_size),py0-(int)(w_z2[selected_N]*view_size));
								g.DrawLine(pen_fl_selected ,px0+(int)(w_y2[selected_N]*view_size),py0-(int)(w_z1[selected_N]*view_size),px0+(int)(w_y1[selected_N]*view_size),py0-(int)(w_z2[selected_N]*view_size));
							}
							break;
						case 5:
							if(b_exist[selected_N]==true){
								g.DrawLine(pen_fl_selected ,px0+(int)(b_y1[selected_N]*view_size),py0-(int)(b_z1[selected_N]*view_size),px0+(int)(b_y2[selected_N]*view_size),py0-(int)(b_z2[selected_N]*view_size));
							}
							break;
						case 6:
							if(w2_exist[selected_N]==true){
								g.DrawLine(pen_w2_selected ,px0+(int)(w2_y1[selected_N]*view_size),py0-(int)(w2_z1[selected_N]*view_size),px0+(int)(w2_y2[selected_N]*view_size),py0-(int)(w2_z2[selected_N]*view_size));
								g.DrawLine(pen_w2_selected ,px0+(int)(w2_y2[selected_N]*view_size),py0-(int)(w2_z1[selected_N]*view_size),px0+(int)(w2_y1[selected_N]*view_size),py0-(int)(w2_z2[selected_N]*view_size));
							}
							break;
						case 10:
							if(w3_exist[selected_N]==true){
								g.DrawLine(pen_w3_selected ,px0+(int)(w3_y1[selected_N]*view_size),py0-(int)(w3_z1[selected_N]*view_size),px0+(int)(w3_y2[selected_N]*view_size),py0-(int)(w3_z2[selected_N]*view_size));
								g.DrawLine(pen_w3_selected ,px0+(int)(w3_y2[selected_N]*view_size),py0-(int)(w3_z1[selected_N]*view_size),px0+(int)(w3_y1[selected_N]*view_size),py0-(int)(w3_z2[selected_N]*view_size));
							}

							break;

					}
				}
				// The membership test requires both x ends within 0.001 of view_x, so a member
				// that only crosses the plane at an angle is not shown.
				for(int i=1;i<=w_Inc;i++){
					if(w_exist[i]==true && Math.Abs(w_x1[i]-view_x)<0.001 && Math.Abs(w_x2[i]-view_x)<0.001){
						g.DrawLine(pen_w_xy,px0+(int)(w_y1[i]*view_size),py0-(int)(w_z1[i]*view_size),px0+(int)(w_y2[i]*view_size),py0-(int)(w_z2[i]*view_size));
						g.DrawLine(pen_w_xy,px0+(int)(w_y2[i]*view_size),py0-(int)(w_z1[i]*view_size),px0+(int)(w_y1[i]*view_size),py0-(int)(w_z2[i]*view_size));
						if(wall_show){
							g.DrawString(parm_name[w_ParmID[i]],fnt,Brushes.Red ,px0+ 8 +(int)((w_y1[i]+w_y2[i])/2.0*view_size),py0-(int)((w_z1[i]+w_z2[i])/2.0*view_size));
						}
					}
				}
				for(int i=1;i<=w2_Inc;i++){
					if(w2_exist[i]==true && Math.Abs(w2_x1[i]-view_x)<0.001 && Math.Abs(w2_x2[i]-view_x)<0.001){
						g.DrawLine(pen_w2_xy,px0+(int)(w2_y1[i]*view_size),py0-(int)(w2_z1[i]*view_size),px0+(int)(w2_y2[i]*view_size),py0-(int)(w2_z2[i]*view_size));
						g.DrawLine(pen_w2_xy,px0+(int)(w2_y2[i]*view_size),py0-(int)(w2_z1[i]*view_size),px0+(int)(w2_y1[i]*view_size),py0-(int)(w2_z2[i]*view_size));
						if(wall_show){
							g.DrawString(parm_name[w2_ParmID[i]],fnt,Brushes.Green ,px0+ 8 +(int)((w2_y1[i]+w2_y2[i])/2.0*view_size),py0+ 10 -(int)((w2_z1[i]+w2_z2[i])/2.0*view_size));
						}
					}
				}
				for(int i=1;i<=w3_Inc;i++){
					if(w3_exist[i]==true && Math.Abs(w3_x1[i]-view_x)<0.001 && Math.Abs(w3_x2[i]-view_x)<0.001){
						g.DrawLine(pen_w3_xy,px0+(int)(w3_y1[i]*view_size),py0-(int)(w3_z1[i]*view_size),px0+(int)(w3_y2[i]*view_size),py0-(int)(w3_z2[i]*view_size));
						g.DrawLine(pen_w3_xy,px0+(int)(w3_y2[i]*view_size),py0-(int)(w3_z1[i]*view_size),px0+(int)(w3_y1[i]*view_size),py0-(int)(w3_z2[i]*view_size));
						if(wall_show){
							g.DrawString(parm_name[w3_ParmID[i]],fnt,Brushes.Blue ,px0+ 8 +(int)((w3_y1[i]+w3_y2[i])/2.0*view_size),py0+ 20 -(int)((w3_z1[i]+w3_z2[i])/2.0*view_size));
						}
					}
				}
				// f members use the same line and joint-label rule as in the X–Z section.
				for(int i=1;i<=f_Inc;i++){
					if(f_exist[i]==true && Math.Abs(f_x1[i]-view_x)<0.001 && Math.Abs(f_x2[i]-view_x)<0.001){
						if(f_z1[i]!=f_z2[i]){
							g.DrawLine(pen_f,px0+(int)(f_y1[i]*view_size),py0-(int)(f_z1[i]*view_size),px0+(int)(f_y2[i]*view_size),py0-(int)(f_z2[i]*view_size));
							if(joint_show){
								if(f_z1[i]<f_z2[i]){
									g.DrawString(parm_name[f_SParmID1[i]],fnt,Brushes.Blue ,px0+ 8 +(int)(f_y1[i]*view_size),py0- 10 -(int)(f_z1[i]*view_size));
									g.DrawString(parm_name[f_SParmID2[i]],fnt,Brushes.Blue ,px0+ 8 +(int)(f_y2[i]*view_size),py0+  5 -(int)(f_z2[i]*view_size));
								}else{
									g.DrawString(parm_name[f_SParmID1[i]],fnt,Brushes.Blue ,px0+ 8 +(int)(f_y1[i]*view_size),py0+  5 -(int)(f_z1[i]*view_size));
									g.DrawString(parm_name[f_SParmID2[i]],fnt,Brushes.Blue ,px0+ 8 +(int)(f_y2[i]*view_size),py0- 10 -(int)(f_z2[i]*view_size));
								}
							}
						}else{
							g.DrawLine(pen_f,px0+(int)(f_y1[i]*view_size),py0-(int)(f_z1[i]*view_size),px0+(int)(f_y2[i]*view_size),py0-(int)(f_z2[i]*view_size));

						}
					}
				}
				for(int i=1;i<=b_Inc;i++){
					if(b_exist[i]==true && Math.Abs(b_x1[i]-view_x)<0.001 && Math.Abs(b_x2[i]-view_x)<0.001){
						g.DrawLine(pen_b_xy,px0+(int)(b_y1[i]*view_size),py0-(int)(b_z1[i]*view_size),px0+(int)(b_y2[i]*view_size),py0-(int)(b_z2[i]*view_size));
					}
				}

				// In this view last_sx is placed on the horizontal (y) axis of the rubber band.
				if(make && mouse_selected ){
					g.DrawEllipse(pen_selected ,px0+(int)(last_sx*view_size)-5,py0-(int)(last_sy*view_size)-5,10,10);
					g.DrawLine(pen_selected ,px0+(int)(last_sx*view_size),py0-(int)(last_sy*view_size),now_x,now_y);
				}

			}

			// The Graphics object is released before Invalidate, so the repaint shows the finished
			// bitmap.
			g.Dispose ();
			// Invalidate only queues a repaint of pictureBox1; the new image appears on the next
			// paint.
			pictureBox1.Invalidate();
		}

		/// <summary>
		/// 部材の中点から dx, dy ピクセルずらした位置に文字を書く（平面図）
		/// </summary>
		private void string_show(string s, double x1, double y1, double x2, double y2, float dx, float dy, Brush brush, Graphics g){
			// The midpoint is mapped to pixels like any other point, cast to int, and then the
			// float offsets are added. Example: ends (0,0) and (4,0) with view_size 50 and px0 10
			// map to x 110, and dx 4 moves the label to x 114.
			g.DrawString(s,fnt,brush,px0+(int)((x1+x2)/2.0*view_size)+dx,py0-(int)((y1+y2)/2.0*view_size)+dy);
		}

	}

}

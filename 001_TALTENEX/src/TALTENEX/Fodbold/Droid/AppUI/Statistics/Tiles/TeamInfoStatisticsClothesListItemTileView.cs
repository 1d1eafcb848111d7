/*
 * A list tile that shows two kit panels, home above away, and colours their shirt, trouser and
 * sock swatches from a TeamClothesDTO. InitTile inflates the same team_clothes layout twice and
 * stacks the two panels with a spacer under each in the tile's constraint layout. UpdateTile then
 * fills the panels, guarded by the rendered flag, which is the only state kept between calls. Each
 * garment is filled in its own try block, so a failure in one garment marks only that garment's
 * holder and leaves the others as drawn.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL;
using AlreTor.BLL.Constants;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using Color = Android.Graphics.Color;

namespace TALTENEX.Fodbold.Droid.AppUI.Statistics.Tiles
{
    /// <summary>
    /// Tile view for one clothes row in the team info statistics; InitTile must have built
    /// homeClothes and awayClothes before UpdateTile looks up views inside them.
    /// </summary>
    public class TeamInfoStatisticsClothesListItemTileView : ListItemTileView
    {
        /// <summary>
        /// Becomes true on the first UpdateTile call whose payload is not null; it is never reset.
        /// </summary>
        bool rendered;

        /// <summary>
        /// Home and away panels built from the same layout, so they hold the same resource ids and
        /// every lookup must go through the right panel.
        /// </summary>
        SSConstraintLayout homeClothes;
        SSConstraintLayout awayClothes;

        public TeamInfoStatisticsClothesListItemTileView(Context context, ListItemTileConfiguration configuration)
           : base(context, configuration)
        {

        }

        /// <summary>
        /// Builds the view tree once: the home panel, a spacer, the away panel and a second spacer,
        /// then stacks them top to bottom with the default constraint set.
        /// </summary>
        protected override void InitTile()
        {
            base.InitTile();

            // One inflater serves both panels; each Inflate call makes a separate copy of
            // team_clothes.
            LayoutInflater vi = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);

            homeClothes = new SSConstraintLayout(Context);
            // Passing homeClothes as the root attaches the inflated layout inside it, so
            // FindViewById on homeClothes reaches its children.
            vi.Inflate(Resource.Layout.team_clothes, homeClothes);

            // The title starts bold at 10 sp; UpdateTile raises it to 12 sp when the icon is
            // hidden.
            homeClothes.FindViewById<TextView>(Resource.Id.ClothesSetTitle).Typeface = StyleManager.AppFont.Bold();
            homeClothes.FindViewById<TextView>(Resource.Id.ClothesSetTitle).SetTextSize(ComplexUnitType.Sp, 10f);

            // The constraints below connect views by their Id, so each view is added here before
            // the constraint set runs.
            ContentView.AddViewWithId(homeClothes);

            // A 1-pixel-wide view whose only job is its height: it gives a 10.Px() gap between the
            // two panels.
            FrameLayout middleSpacer = new FrameLayout(Context);
            ContentView.AddViewWithId(middleSpacer);

            awayClothes = new SSConstraintLayout(Context);
            vi.Inflate(Resource.Layout.team_clothes, awayClothes);

            awayClothes.FindViewById<TextView>(Resource.Id.ClothesSetTitle).Typeface = StyleManager.AppFont.Bold();
            awayClothes.FindViewById<TextView>(Resource.Id.ClothesSetTitle).SetTextSize(ComplexUnitType.Sp, 10f);

            ContentView.AddViewWithId(awayClothes);

            // Same role as middleSpacer, adding 10.Px() of space below the away panel.
            FrameLayout bottomSpacer = new FrameLayout(Context);
            ContentView.AddViewWithId(bottomSpacer);

            // Resulting vertical order: homeClothes at the top, middleSpacer under it, then
            // awayClothes, then bottomSpacer, all aligned to the left edge.
            ContentView.DefaultConstraintSet.With(x =>
            {
                // Each panel spans the full width and wraps its content in height, so the tile
                // grows with the kit layout.
                x.ConstrainWidth(homeClothes, LP.MatchParent);
                x.ConstrainHeight(homeClothes, LP.WrapContent);
                x.ConstrainTop(homeClothes);
                x.ConstrainLeft(homeClothes);

                x.ConstrainWidth(middleSpacer, 1);
                x.ConstrainHeight(middleSpacer, 10.Px());
                // The spacer's top is tied to the bottom of the home panel with a zero margin; the
                // 10.Px() height is the whole gap.
                x.Connect(middleSpacer.Id, ConstraintSet.Top, homeClothes.Id, ConstraintSet.Bottom, 0.Pixels());
                x.ConstrainLeft(middleSpacer);

                x.ConstrainWidth(awayClothes, LP.MatchParent);
                x.ConstrainHeight(awayClothes, LP.WrapContent);
                // Hanging the away panel off the spacer rather than off homeClothes is what puts
                // the gap between the panels.
                x.ConstrainTopToBottom(awayClothes, middleSpacer);
                x.ConstrainLeft(awayClothes);

                x.ConstrainWidth(bottomSpacer, 1);
                x.ConstrainHeight(bottomSpacer, 10.Px());
                x.Connect(bottomSpacer.Id, ConstraintSet.Top, awayClothes.Id, ConstraintSet.Bottom, 0.Pixels());
                x.ConstrainLeft(bottomSpacer);
            });
        }

        /// <summary>
        /// Fills both kits from a TeamClothesDTO. Only the first call with a payload renders;
        /// later calls leave the kits as they are.
        /// </summary>
        public override void UpdateTile(object data)
        {
            // Base handling runs on every call, including the ones that skip drawing because the
            // tile is already rendered.
            base.UpdateTile(data);

            // A null payload passes the cast as null; a non-null object of another type throws
            // InvalidCastException here.
            TeamClothesDTO TeamClothes = (TeamClothesDTO)data;

            // A null payload leaves rendered false, so a later call with data can still draw the
            // tile.
            if (!rendered && TeamClothes != null)
            {
                // The flag is set before any drawing, so a later call does not retry even if an
                // exception escapes the try blocks, for example from the title lines.
                rendered = true;
                // When AnyHome is false, the home panel keeps its inflated defaults and, unlike
                // the away panel, stays in the layout.
                if (TeamClothes.AnyHome())
                {
                    // A team name with visible characters is shown as given; otherwise the
                    // localized "hometeam_short2" text is shown in upper case.
                    homeClothes.FindViewById<TextView>(Resource.Id.ClothesSetTitle).Text = TeamClothes.HomeTeamName.HasVisibleCharacters() ? TeamClothes.HomeTeamName : TXT.Get("hometeam_short2").ToUpper();

                    // Any exception in this block, such as a null HomeShirt, lands in the catch
                    // below; colours already applied before the failure stay in place.
                    try
                    {
                        // The first hex value is the shirt's main colour; an empty list gives a
                        // white base.
                        if (TeamClothes.HomeShirt.HexValues.NotNullAndAny())
                        {
                            homeClothes.FindViewById<RelativeLayout>(Resource.Id.primaryShirtContainer).SetBackgroundColor(new ColorInfo(TeamClothes.HomeShirt.HexValues[0]).ToColor());
                        }
                        else
                        {
                            homeClothes.FindViewById<RelativeLayout>(Resource.Id.primaryShirtContainer).SetBackgroundColor(StyleManager.AppColor.White.Color);
                        }

                        // With two or more values, the second one paints all five stripes in one
                        // colour, and values after index 1 are not used. For example, two entries
                        // give a base from entry 0 and five stripes from entry 1, while one entry
                        // gives a plain shirt.
                        if (TeamClothes.HomeShirt.HexValues.Length > 1)
                        {
                            new FrameLayout[] { homeClothes.FindViewById<FrameLayout>(Resource.Id.shirtStripe1), homeClothes.FindViewById<FrameLayout>(Resource.Id.shirtStripe2), homeClothes.FindViewById<FrameLayout>(Resource.Id.shirtStripe3), homeClothes.FindViewById<FrameLayout>(Resource.Id.shirtStripe4), homeClothes.FindViewById<FrameLayout>(Resource.Id.shirtStripe5) }.ForEach(stripe =>
                            {
                                stripe.Visible();
                                stripe.SetBackgroundColor(new ColorInfo(TeamClothes.HomeShirt.HexValues[1]).ToColor());
                            });
                        }
                        // The label is bolded and sized here rather than in InitTile, so a failure
                        // earlier in this block leaves it with its layout defaults.
                        homeClothes.FindViewById<TextView>(Resource.Id.clothesName).Typeface = StyleManager.AppFont.Bold();
                        homeClothes.FindViewById<TextView>(Resource.Id.clothesName).SetTextSize(ComplexUnitType.Sp, 10f);
                        homeClothes.FindViewById<TextView>(Resource.Id.clothesName).Text = TeamClothes.HomeShirt.Name.Stringify().ToUpper();
                    }
                    catch (Exception)
                    {
                        // Only the shirt holder is passed to Disable with 0.35f; trousers and
                        // socks are handled in their own blocks.
                        homeClothes.FindViewById<RelativeLayout>(Resource.Id.shirtPrimaryAndSecondaryHolder).Disable(0.35f);
                    }

                    // Trouser block, same pattern as the shirt block but with two stripes.
                    try
                    {
                        if (TeamClothes.HomeTrousers.HexValues.NotNullAndAny())
                        {
                            homeClothes.FindViewById<RelativeLayout>(Resource.Id.primaryTrouserContainer).SetBackgroundColor(new ColorInfo(TeamClothes.HomeTrousers.HexValues[0]).ToColor());
                        }
                        else
                        {
                            homeClothes.FindViewById<RelativeLayout>(Resource.Id.primaryTrouserContainer).SetBackgroundColor(StyleManager.AppColor.White.Color);
                        }

                        // On the home side the icon and title changes sit inside the trousers try,
                        // but on the away side they sit inside the shirt try, so a different
                        // garment's failure skips them on each side.
                        if (!TeamClothes.ShowIcon)
                        {
                            homeClothes.FindViewById<ImageView>(Resource.Id.ClothesSetIcon).Visibility = ViewStates.Gone;
                            // With the icon gone the title grows to 12 sp and gets a 10.Px() left
                            // margin. The `as` cast yields null if the title is not inside a
                            // LinearLayout, and the resulting exception is caught by this block's
                            // catch.
                            homeClothes.FindViewById<TextView>(Resource.Id.ClothesSetTitle).SetTextSize(ComplexUnitType.Sp, 12f);
                            (homeClothes.FindViewById<TextView>(Resource.Id.ClothesSetTitle).LayoutParameters as LinearLayout.LayoutParams).LeftMargin = 10.Px();
                        }

                        // Two or more hex values paint both trouser stripes with the second value.
                        if (TeamClothes.HomeTrousers.HexValues.Length > 1)
                        {
                            new FrameLayout[] { homeClothes.FindViewById<FrameLayout>(Resource.Id.trousersStripe1), homeClothes.FindViewById<FrameLayout>(Resource.Id.trousersStripe2) }.ForEach(stripe =>
                            {
                                stripe.Visible();
                                stripe.SetBackgroundColor(new ColorInfo(TeamClothes.HomeTrousers.HexValues[1]).ToColor());
                            });
                        }
                        homeClothes.FindViewById<TextView>(Resource.Id.trousersName).Typeface = StyleManager.AppFont.Bold();
                        homeClothes.FindViewById<TextView>(Resource.Id.trousersName).SetTextSize(ComplexUnitType.Sp, 10f);
                        homeClothes.FindViewById<TextView>(Resource.Id.trousersName).Text = TeamClothes.HomeTrousers.Name.Stringify().ToUpper();
                    }
                    catch (Exception)
                    {
                        // Greys only the trouser holder; shirt and socks keep whatever they
                        // received.
                        homeClothes.FindViewById<RelativeLayout>(Resource.Id.trousersPrimaryAndSecondaryHolder).Disable(0.35f);
                    }

                    // Sock block, same pattern with four stripes.
                    try
                    {
                        if (TeamClothes.HomeSocks.HexValues.NotNullAndAny())
                        {
                            homeClothes.FindViewById<RelativeLayout>(Resource.Id.primarySockContainer).SetBackgroundColor(new ColorInfo(TeamClothes.HomeSocks.HexValues[0]).ToColor());
                        }
                        else
                        {
                            homeClothes.FindViewById<RelativeLayout>(Resource.Id.primarySockContainer).SetBackgroundColor(StyleManager.AppColor.White.Color);
                        }

                        // Two or more hex values paint all four sock stripes with the second
                        // value.
                        if (TeamClothes.HomeSocks.HexValues.Length > 1)
                        {
                            new FrameLayout[] { homeClothes.FindViewById<FrameLayout>(Resource.Id.socksStripe1), homeClothes.FindViewById<FrameLayout>(Resource.Id.socksStripe2), homeClothes.FindViewById<FrameLayout>(Resource.Id.socksStripe3), homeClothes.FindViewById<FrameLayout>(Resource.Id.socksStripe4) }.ForEach(stripe =>
                            {
                                stripe.Visible();
                                stripe.SetBackgroundColor(new ColorInfo(TeamClothes.HomeSocks.HexValues[1]).ToColor());
                            });
                        }
                        homeClothes.FindViewById<TextView>(Resource.Id.socksName).Typeface = StyleManager.AppFont.Bold();
                        homeClothes.FindViewById<TextView>(Resource.Id.socksName).SetTextSize(ComplexUnitType.Sp, 10f);
                        homeClothes.FindViewById<TextView>(Resource.Id.socksName).Text = TeamClothes.HomeSocks.Name.Stringify().ToUpper();
                    }
                    catch (Exception)
                    {
                        // Only the sock holder is passed to Disable here.
                        homeClothes.FindViewById<RelativeLayout>(Resource.Id.socksPrimaryAndSecondaryHolder).Disable(0.35f);
                    }
                }

                // The away side mirrors the home side against awayClothes, using the Away* fields
                // and the "awayteam_short2" fallback.
                if (TeamClothes.AnyAway())
                {
                    // The fallback label is upper-cased; a real team name is shown as given.
                    awayClothes.FindViewById<TextView>(Resource.Id.ClothesSetTitle).Text = TeamClothes.AwayTeamName.HasVisibleCharacters() ? TeamClothes.AwayTeamName : TXT.Get("awayteam_short2").ToUpper();

                    try
                    {
                        if (TeamClothes.AwayShirt.HexValues.NotNullAndAny())
                        {
                            awayClothes.FindViewById<RelativeLayout>(Resource.Id.primaryShirtContainer).SetBackgroundColor(new ColorInfo(TeamClothes.AwayShirt.HexValues[0]).ToColor());
                        }
                        else
                        {
                            awayClothes.FindViewById<RelativeLayout>(Resource.Id.primaryShirtContainer).SetBackgroundColor(StyleManager.AppColor.White.Color);
                        }

                        // This ShowIcon branch runs inside the away shirt try, so it is skipped
                        // when the away shirt data fails before this point.
                        if (!TeamClothes.ShowIcon)
                        {
                            awayClothes.FindViewById<ImageView>(Resource.Id.ClothesSetIcon).Visibility = ViewStates.Gone;
                            awayClothes.FindViewById<TextView>(Resource.Id.ClothesSetTitle).SetTextSize(ComplexUnitType.Sp, 12f);
                            (awayClothes.FindViewById<TextView>(Resource.Id.ClothesSetTitle).LayoutParameters as LinearLayout.LayoutParams).LeftMargin = 10.Px();
                        }

                        // Same rule as the home shirt: entry 0 is the base and entry 1 colours all
                        // five stripes.
                        if (TeamClothes.AwayShirt.HexValues.Length > 1)
                        {
                            new FrameLayout[] { awayClothes.FindViewById<FrameLayout>(Resource.Id.shirtStripe1), awayClothes.FindViewById<FrameLayout>(Resource.Id.shirtStripe2), awayClothes.FindViewById<FrameLayout>(Resource.Id.shirtStripe3), awayClothes.FindViewById<FrameLayout>(Resource.Id.shirtStripe4), awayClothes.FindViewById<FrameLayout>(Resource.Id.shirtStripe5) }.ForEach(stripe =>
                            {
                                stripe.Visible();
                                stripe.SetBackgroundColor(new ColorInfo(TeamClothes.AwayShirt.HexValues[1]).ToColor());
                            });
                        }
                        awayClothes.FindViewById<TextView>(Resource.Id.clothesName).Typeface = StyleManager.AppFont.Bold();
                        awayClothes.FindViewById<TextView>(Resource.Id.clothesName).SetTextSize(ComplexUnitType.Sp, 10f);
                        awayClothes.FindViewById<TextView>(Resource.Id.clothesName).Text = TeamClothes.AwayShirt.Name.Stringify().ToUpper();
                    }
                    catch (Exception)
                    {
                        // Colours applied before the failure stay; the shirt holder is then passed
                        // to Disable with 0.35f.
                        awayClothes.FindViewById<RelativeLayout>(Resource.Id.shirtPrimaryAndSecondaryHolder).Disable(0.35f);
                    }

                    try
                    {
                        if (TeamClothes.AwayTrousers.HexValues.NotNullAndAny())
                        {
                            awayClothes.FindViewById<RelativeLayout>(Resource.Id.primaryTrouserContainer).SetBackgroundColor(new ColorInfo(TeamClothes.AwayTrousers.HexValues[0]).ToColor());
                        }
                        else
                        {
                            awayClothes.FindViewById<RelativeLayout>(Resource.Id.primaryTrouserContainer).SetBackgroundColor(StyleManager.AppColor.White.Color);
                        }

                        // Two or more hex values paint both trouser stripes with the second value.
                        if (TeamClothes.AwayTrousers.HexValues.Length > 1)
                        {
                            new FrameLayout[] { awayClothes.FindViewById<FrameLayout>(Resource.Id.trousersStripe1), awayClothes.FindViewById<FrameLayout>(Resource.Id.trousersStripe2) }.ForEach(stripe =>
                            {
                                stripe.Visible();
                                stripe.SetBackgroundColor(new ColorInfo(TeamClothes.AwayTrousers.HexValues[1]).ToColor());
                            });
                        }
                        awayClothes.FindViewById<TextView>(Resource.Id.trousersName).Typeface = StyleManager.AppFont.Bold();
                        awayClothes.FindViewById<TextView>(Resource.Id.trousersName).SetTextSize(ComplexUnitType.Sp, 10f);
                        awayClothes.FindViewById<TextView>(Resource.Id.trousersName).Text = TeamClothes.AwayTrousers.Name.Stringify().ToUpper();
                    }
                    catch (Exception)
                    {
                        // Greys only the away trouser holder.
                        awayClothes.FindViewById<RelativeLayout>(Resource.Id.trousersPrimaryAndSecondaryHolder).Disable(0.35f);
                    }

                    try
                    {
                        if (TeamClothes.AwaySocks.HexValues.NotNullAndAny())
                        {
                            awayClothes.FindViewById<RelativeLayout>(Resource.Id.primarySockContainer).SetBackgroundColor(new ColorInfo(TeamClothes.AwaySocks.HexValues[0]).ToColor());
                        }
                        else
                        {
                            awayClothes.FindViewById<RelativeLayout>(Resource.Id.primarySockContainer).SetBackgroundColor(StyleManager.AppColor.White.Color);
                        }

                        // Two or more hex values paint all four sock stripes with the second
                        // value.
                        if (TeamClothes.AwaySocks.HexValues.Length > 1)
                        {
                            new FrameLayout[] { awayClothes.FindViewById<FrameLayout>(Resource.Id.socksStripe1), awayClothes.FindViewById<FrameLayout>(Resource.Id.socksStripe2), awayClothes.FindViewById<FrameLayout>(Resource.Id.socksStripe3), awayClothes.FindViewById<FrameLayout>(Resource.Id.socksStripe4) }.ForEach(stripe =>
                            {
                                stripe.Visible();
                                stripe.SetBackgroundColor(new ColorInfo(TeamClothes.AwaySocks.HexValues[1]).ToColor());
                            });
                        }
                        awayClothes.FindViewById<TextView>(Resource.Id.socksName).Typeface = StyleManager.AppFont.Bold();
                        awayClothes.FindViewById<TextView>(Resource.Id.socksName).SetTextSize(ComplexUnitType.Sp, 10f);
                        awayClothes.FindViewById<TextView>(Resource.Id.socksName).Text = TeamClothes.AwaySocks.Name.Stringify().ToUpper();
                    }
                    catch (Exception)
                    {
                        // Greys only the away sock holder.
                        awayClothes.FindViewById<RelativeLayout>(Resource.Id.socksPrimaryAndSecondaryHolder).Disable(0.35f);
                    }
                }
                else
                {
                    // With no away kit the away panel is taken out of the content view, and
                    // because rendered is already true it is not added back by later updates.
                    ContentView.RemoveView(awayClothes);
                }
            }
        }
    }
}

/*
 * Turns a map-export request into a list of candidate maps plus a selected area, then narrows that
 * list. The KoamMapExportEx_t constructor reads every "map" string and the "area" string from a
 * ParameterHash. Each string is split on '@', and coordinate fields go to Coordinate in swapped
 * pairs (the later field first). sortMapsByScale orders entries through KoamMapEntry_t.CompareTo.
 * cleanupNotFittingMaps drops maps with no scale, maps that don't overlap the area, and maps
 * covering under half of it, but keeps the list whole if every map would go.
 */
using System;
using System.Collections.Generic;

namespace dradevex {
    class KoamWorldRegion_t {
        public Coordinate mTopLeft = null;
        public Coordinate mTopRight = null;
        public Coordinate mBottomLeft = null;
        public Coordinate mBottomRight = null;
        public override string ToString() {
            return mTopLeft + "," + mBottomRight;
        }
    }
    public class KoamArea_t {
        public Coordinate mTopLeft = null;
        public Coordinate mBottomRight = null;
        public override string ToString() {
            return mTopLeft + "," + mBottomRight;
        }

        public KoamArea_t(Coordinate tl, Coordinate br) {
            mTopLeft = tl;
            mBottomRight = br;
        }
    }
    class KoamMapEntry_t: IComparable {

        /// <summary>
        /// Sentinel stored for any scale &lt;= 0. cleanupNotFittingMaps removes entries holding it,
        /// so a parsed scale of exactly this number is treated the same way. Sorting puts these
        /// entries last.
        /// </summary>
        public const long ScaleNotSet = 100000000;

        public string mMapName;
        public string mMapFileName;
        public KoamWorldRegion_t mBounds = new KoamWorldRegion_t();
        public long mScale;

        public KoamMapEntry_t(string map_name, string map_file, long scale, KoamWorldRegion_t region) {
            mMapName = map_name;
            mMapFileName = map_file;
            mScale = scale;
            mBounds = region;

            if (mScale <= 0) {
                mScale = ScaleNotSet;
            }
        }
        /// <summary>
        /// Expects at least 11 '@' fields: name, file name, four corner pairs in fields 2–9 and the
        /// scale in field 10. Fewer fields throw IndexOutOfRangeException, and a non-numeric scale
        /// makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public KoamMapEntry_t(string str) {
            string[] str_split = str.Split('@');
            mMapName = str_split[0];
            mMapFileName = str_split[1];
            mBounds.mTopLeft = new Coordinate(str_split[3], str_split[2]);
            mBounds.mTopRight = new Coordinate(str_split[5], str_split[4]);
            mBounds.mBottomLeft = new Coordinate(str_split[7], str_split[6]);
            mBounds.mBottomRight = new Coordinate(str_split[9], str_split[8]);
            mScale = Convert.ToInt32(str_split[10]);

            if (mScale <= 0) {
                mScale = ScaleNotSet;
            }

        }
        public int CompareTo(Object obj) {

            if (!(obj is KoamMapEntry_t)) {
                throw new Exception("Wrong object within map list!");
            }
            KoamMapEntry_t o = (KoamMapEntry_t)obj;
            
            // Negating o.CompareTo(this) gives the same sign as this.CompareTo(o), so List.Sort
            // orders by ascending scale: 25000 comes before 50000.
            return -1 * o.mScale.CompareTo(this.mScale);

        }
        
        public override string ToString() {
            return mMapName + " / " + mMapFileName + " / " + mBounds.mTopLeft + " / " + mBounds.mBottomRight + " / scale: " + mScale;
        }
    }

    class KoamMapExportEx_t {

        public KoamArea_t mArea = null;
        public List<KoamMapEntry_t> mMaps = new List<KoamMapEntry_t>();

        public KoamMapExportEx_t() {
        }
        /// <summary>
        /// Each map string goes through KoamMapEntry_t's parsing constructor. The area string needs
        /// four fields, read as top-left (fields 1, 0) and bottom-right (fields 3, 2).
        /// </summary>
        public KoamMapExportEx_t(ParameterHash msg) {
            string[] maps = msg.GetArrayString("map");
            KoamMapEntry_t newmap;
            foreach (var map in maps) {
                newmap = new KoamMapEntry_t(map);
                mMaps.Add(newmap);
            }

            string area = msg.GetStringThrow("area");
            string[] area_split = area.Split('@');
            mArea = new KoamArea_t(new Coordinate(area_split[1], area_split[0]), new Coordinate(area_split[3], area_split[2]));



        }

        public void sortMapsByScale() {
            mMaps.Sort(); //sort before checking
        }

        /// <summary>
        /// Approximates the rectangle's size as width times height. It builds the top-right corner
        /// from the top-left latitude and the bottom-right longitude, then multiplies the two edge
        /// distances that meet there.
        /// </summary>
        private static double calcTotalBoundingArea(KoamArea_t area) {
            Coordinate tr = new Coordinate(area.mTopLeft.getLatitude(), area.mBottomRight.getLongitude(),0);

            double a = area.mTopLeft.distance(tr);
            double b = tr.distance(area.mBottomRight);
            return a * b;
        }

        /// <summary>
        /// Takes the lower top latitude, the larger left longitude, the higher bottom latitude and
        /// the smaller right longitude. This assumes top latitude exceeds bottom and left longitude
        /// is below right. Only the map's top-left and bottom-right corners are used. Example: area
        /// top 48 and map top 47 give 47.
        /// </summary>
        private static KoamArea_t calcIntersection(KoamWorldRegion_t map_region, KoamArea_t selected_area) {
            Coordinate top_left= new Coordinate(Math.Min(selected_area.mTopLeft.getLatitude(), map_region.mTopLeft.getLatitude()),Math.Max(selected_area.mTopLeft.getLongitude(),map_region.mTopLeft.getLongitude()),0);
            Coordinate btm_right = new Coordinate(Math.Max(selected_area.mBottomRight.getLatitude(), map_region.mBottomRight.getLatitude()), Math.Min(selected_area.mBottomRight.getLongitude(), map_region.mBottomRight.getLongitude()),0);
           return new KoamArea_t(top_left,btm_right);
        }
        /// <summary>
        /// A null area counts as overlapping everything. Otherwise the rectangles are rejected only
        /// when one lies wholly beyond the other on some side. The comparisons are strict, so
        /// shared edges count as intersecting.
        /// </summary>
        public static bool intersects(KoamWorldRegion_t map_region, KoamArea_t selected_area) {
            if(selected_area==null) {
                return true;
            }

            if (map_region.mBottomRight.getLongitude() <  selected_area.mTopLeft.getLongitude()) {
                return false;
            }
            if (map_region.mTopLeft.getLongitude() > selected_area.mBottomRight.getLongitude()) {
                return false;
            }
            if (map_region.mBottomRight.getLatitude() >  selected_area.mTopLeft.getLatitude()) {
                return false;
            }
            if (map_region.mTopLeft.getLatitude() < selected_area.mBottomRight.getLatitude()) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// mArea must be set first, because calcTotalBoundingArea dereferences it. Removals are
        /// collected and applied after the loop, since removing from mMaps inside foreach would
        /// throw InvalidOperationException.
        /// </summary>
        public void cleanupNotFittingMaps() {
            System.Collections.ArrayList remove_items = new System.Collections.ArrayList();
            double bounding_area = calcTotalBoundingArea(mArea);

            foreach (KoamMapEntry_t map in this.mMaps) { //first check for scale
                if (map.mScale == KoamMapEntry_t.ScaleNotSet) {
                    remove_items.Add(map);
                    continue;
                }
                if (!KoamMapExportEx_t.intersects(map.mBounds,mArea)) {
                    remove_items.Add(map);
                    continue;
                }
                var cropped_region= KoamMapExportEx_t.calcIntersection(map.mBounds,mArea);
                var cropped_bounding_area = calcTotalBoundingArea(cropped_region);
                // Example: a selected area of 10×10 = 100 against an overlap of 6×8 = 48 is below
                // 50, so that map is removed.
                if (cropped_bounding_area < (bounding_area*0.5)) {
                    remove_items.Add(map);
                    continue;
                }
            }

            // Removing every map would leave nothing to export, so in that case the list stays
            // unchanged.
            if(remove_items.Count >= mMaps.Count) {
                return;
            }

            foreach(KoamMapEntry_t item in remove_items) {
                this.mMaps.Remove(item);
            }

        }


    }
    class KoamScaleStep_t{

        public double mScaleFactor;
        public KoamMapEntry_t mMap;
        public KoamScaleStep_t(KoamMapEntry_t map) {
            mMap = map;
            mScaleFactor = 1.0;
        }
    }
}

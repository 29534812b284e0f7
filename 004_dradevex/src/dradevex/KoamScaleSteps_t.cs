using System.Collections;
using System.Collections.Generic;

namespace dradevex {
    /// <summary>
    /// The maps of an export as zoom steps, most detailed first; a step's factor is its map's scale
    /// over the most detailed map's scale. toHash gives the export in the form KoamMapExportEx_t(ParameterHash)
    /// reads: "area" = lon@lat@lon@lat (top left, bottom right), "map0".. = name@file@ then the four corners
    /// (top left, top right, bottom left, bottom right) as lon@lat, then @scale; "scalefactor0".. per step.
    /// </summary>
    class KoamScaleSteps_t {
        public List<KoamScaleStep_t> mSteps = new List<KoamScaleStep_t>();
        private readonly KoamArea_t mArea;

        public KoamScaleSteps_t(KoamMapExportEx_t export) {
            mArea = export.mArea;
            export.sortMapsByScale();
            foreach (KoamMapEntry_t map in export.mMaps) {
                KoamScaleStep_t step = new KoamScaleStep_t(map);
                step.mScaleFactor = (double)map.mScale / export.mMaps[0].mScale;
                mSteps.Add(step);
            }
        }

        private static string lonLat(Coordinate c) {
            return Coordinate.convert(c.getLongitude()) + "@" + Coordinate.convert(c.getLatitude());
        }

        public Hashtable toHash() {
            ParameterHash hash = new ParameterHash();
            hash.SetString("area", lonLat(mArea.mTopLeft) + "@" + lonLat(mArea.mBottomRight));
            for (int i = 0; i < mSteps.Count; i++) {
                KoamMapEntry_t map = mSteps[i].mMap;
                Coordinate tl = map.mBounds.mTopLeft, br = map.mBounds.mBottomRight;
                Coordinate tr = map.mBounds.mTopRight ?? new Coordinate(tl.getLatitude(), br.getLongitude(), 0);
                Coordinate bl = map.mBounds.mBottomLeft ?? new Coordinate(br.getLatitude(), tl.getLongitude(), 0);
                hash.SetString("map" + i, map.mMapName + "@" + map.mMapFileName + "@" + lonLat(tl) + "@" + lonLat(tr)
                    + "@" + lonLat(bl) + "@" + lonLat(br) + "@" + map.mScale);
                hash.SetString("scalefactor" + i, mSteps[i].mScaleFactor.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            return hash;
        }
    }
}

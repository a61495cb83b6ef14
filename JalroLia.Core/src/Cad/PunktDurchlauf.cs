/*
 * Applies a caller-supplied point filter, in place, to every coordinate-bearing point of DXF
 * entities from ACadSharp. This covers lines, polylines, splines, texts, dimensions, hatches with
 * their boundary edges, and block inserts with their attributes. For entities whose extrusion
 * direction is not +Z, the filter is wrapped so that it sees world coordinates. Each point is
 * rotated from the entity's OCS into the WCS, filtered, then projected back. Entity types not
 * matched by the switch are left unchanged, and nothing is returned; all results live in the
 * modified entities.
 */
using System;
using System.Collections.Generic;
using ACadSharp;
using ACadSharp.Entities;
using CSMath;

namespace JalroLia.Core.Cad
{
    /// <summary>
    /// Punkt-Filter: wird für jeden Punkt des Modells einmal aufgerufen und
    /// liefert den (ggf. veränderten) Punkt wieder zurück.
    /// </summary>
    public delegate XYZ PunktFilter(XYZ punkt);

    /// <summary>
    /// Durchlaufen einer DXF-Zeichnung Punkt für Punkt – Geometrie, Blöcke und
    /// Schraffuren bis in die letzte Ecke, den letzten Stützpunkt.
    ///
    /// Punkte von Entitäten mit einer Extrusionsrichtung liegen im OCS (Object
    /// Coordinate System); sie werden vor dem Filter ins WCS gedreht und
    /// danach wieder ins OCS zurückgeführt.
    /// </summary>
    public static class PunktDurchlauf
    {
        // ─── Durchlaufen ───────────────────────────────────────────────

        /// <summary>
        /// Alle Entitäten einmal transformieren.
        /// </summary>
        public static void Ausfuehren(IEnumerable<Entity> entitaeten, PunktFilter filter)
        {
            // Each entity is changed in place, in enumeration order; an empty sequence does
            // nothing.
            foreach (var entitaet in entitaeten)
                Entitaet(entitaet, filter);
        }

        /// <summary>Dasselbe für eine einzelne Entität.</summary>
        public static void Ausfuehren(Entity entitaet, PunktFilter filter)
            => Entitaet(entitaet, filter);

        // ─── Drehsinn (Flächenvorzeichen) ──────────────────────────────

        /// <summary>
        /// Extrusionsrichtung (OCS-Achse) der Entität; null, wenn die
        /// Entität keine Extrusion hat.
        /// </summary>
        private static XYZ? Extrusionsrichtung(Entity e) => e switch
        {
            LwPolyline pl => pl.Normal,
            Polyline2D pl => pl.Normal,
            Circle c => c.Normal,
            Point p => p.Normal,
            MText t => t.Normal,
            TextEntity t => t.Normal,
            Insert i => i.Normal,
            Solid s => s.Normal,
            Shape s => s.Normal,
            Hatch h => h.Normal,
            Dimension d => d.Normal,
            _ => null,
        };

        /// <summary>
        /// Extrusion in Regelrichtung (+Z)? Dann ist das WCS gleichzeitig das
        /// OCS der Entität (Ax = Wx, Ay = Wy) und kein Filter nötig.
        /// </summary>
        private static bool IstRegelrichtung(XYZ n)
            => Math.Abs(n.X) < 1e-12 && Math.Abs(n.Y) < 1e-12 && n.Z > 0;

        /// <summary>
        /// Arbiträres-Achsen-Algorithmus (DXF): Ax/Ay/Normale eines OCS,
        /// Normale auf 1 normiert.
        /// </summary>
        private static (XYZ ax, XYZ ay, XYZ az) OcsAchsen(XYZ n)
        {
            // Normalising here means callers may pass a normal of any length, for example (0,0,-3)
            // gives az = (0,0,-1).
            double len = Math.Sqrt(n.X * n.X + n.Y * n.Y + n.Z * n.Z);
            // A zero-length normal falls back to the identity axes, so the wrapped filter then
            // behaves like the plain one.
            if (len < 1e-12) return (new XYZ(1, 0, 0), new XYZ(0, 1, 0), new XYZ(0, 0, 1));

            XYZ az = new XYZ(n.X / len, n.Y / len, n.Z / len);
            // DXF arbitrary-axis rule: if the normal lies within 1/64 of the world Z axis, Ax =
            // WorldY × N, otherwise Ax = WorldZ × N. For N = (0,0,-1) the first branch gives Ax =
            // (-1,0,0), and Ay = N × Ax below gives (0,1,0).
            XYZ ax = Math.Abs(az.X) < 1.0 / 64.0 && Math.Abs(az.Y) < 1.0 / 64.0
                ? Kreuz(new XYZ(0, 1, 0), az)
                : Kreuz(new XYZ(0, 0, 1), az);
            ax = Normieren(ax);
            XYZ ay = Normieren(Kreuz(az, ax));
            return (ax, ay, az);
        }

        /// <summary>
        /// Right-handed cross product a × b.
        /// </summary>
        private static XYZ Kreuz(XYZ a, XYZ b)
            => new XYZ(
                a.Y * b.Z - a.Z * b.Y,
                a.Z * b.X - a.X * b.Z,
                a.X * b.Y - a.Y * b.X);

        /// <summary>
        /// Zero-length vectors yield (1,0,0) instead of dividing by zero.
        /// </summary>
        private static XYZ Normieren(XYZ v)
        {
            double l = Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z);
            return l < 1e-12 ? new XYZ(1, 0, 0) : new XYZ(v.X / l, v.Y / l, v.Z / l);
        }

        /// <summary>
        /// Filter übersetzen: Haupt-Filter erwartet WCS, holt die OCS-Punkte
        /// zurück, wendet ihn an und dreht das Ergebnis ins OCS zurück.
        /// </summary>
        private static PunktFilter ImWeltsystem(PunktFilter f, XYZ normale)
        {
            // The axes are computed once per wrapped filter, not once per point.
            var (ax, ay, az) = OcsAchsen(normale);
            return ocs =>
            {
                // OCS to WCS: x·Ax + y·Ay + z·Az. With N = (0,0,-1) the OCS point (2,3,5) becomes
                // (-2,3,-5).
                var welt = new XYZ(
                    ocs.X * ax.X + ocs.Y * ay.X + ocs.Z * az.X,
                    ocs.X * ax.Y + ocs.Y * ay.Y + ocs.Z * az.Y,
                    ocs.X * ax.Z + ocs.Y * ay.Z + ocs.Z * az.Z);
                // The caller's filter always receives and returns world coordinates.
                var neu = f(welt);
                // WCS back to OCS by dot products with each axis, the inverse of the step above
                // because the axes are orthonormal; an unchanged (-2,3,-5) returns to (2,3,5).
                return new XYZ(
                    neu.X * ax.X + neu.Y * ax.Y + neu.Z * ax.Z,
                    neu.X * ay.X + neu.Y * ay.Y + neu.Z * ay.Z,
                    neu.X * az.X + neu.Y * az.Y + neu.Z * az.Z);
            };
        }

        /// <summary>
        /// +1, wenn das OCS der Entität den Drehsinn in der XY-Ebene des WCS
        /// beibehält, −1, wenn es ihn umkehrt. Entitäten ohne Extrusion oder
        /// mit Extrusion in +Z liefern +1.
        /// </summary>
        public static double DrehSinn(Entity e)
        {
            // Entity types absent from Extrusionsrichtung are treated like +Z.
            XYZ? n = Extrusionsrichtung(e);
            if (n is null || IstRegelrichtung(n.Value)) return 1;
            var (ax, ay, _) = OcsAchsen(n.Value);
            // Z component of Ax × Ay; for N = (0,0,-1), Ax = (-1,0,0) and Ay = (0,1,0) give -1, so
            // the result is -1.
            double kreuz = ax.X * ay.Y - ax.Y * ay.X;   // zeigt das OCS auf Welt-Z?
            return kreuz < 0 ? -1 : 1;
        }

        /// <summary>
        /// `welt` is the caller's filter in world coordinates, and `f` is what the switch applies
        /// to this entity's points.
        /// </summary>
        private static void Entitaet(Entity e, PunktFilter welt)
        {
            // Point, MText and Dimension skip the OCS wrapping even when they have a normal, so
            // their points pass to the filter as stored. A Dimension's text midpoint is wrapped
            // separately in Bemassung.
            PunktFilter f = !(e is Point || e is MText || e is Dimension)
                && Extrusionsrichtung(e) is { } n && !IstRegelrichtung(n)
                ? ImWeltsystem(welt, n)
                : welt;        // +Z, keine Extrusion oder Punkte im WCS

            // Case order matters: the specific dimension types must come before the general
            // Dimension case to be matched first.
            switch (e)
            {
                // OCS-Geometrie mit Elevation
                case Line l:
                    // Line has no entry in Extrusionsrichtung, so `f` is the unwrapped filter
                    // here.
                    l.StartPoint = f(l.StartPoint);
                    l.EndPoint = f(l.EndPoint);
                    return;

                case Point p:
                    p.Location = f(p.Location);
                    return;

                case Circle c:
                    // Only the centre is filtered; the radius is left as is.
                    c.Center = f(c.Center);
                    return;

                case Ellipse el:
                    el.Center = f(el.Center);
                    return;

                case LwPolyline lwp:
                    {
                        var elev = lwp.Elevation;
                        // Every vertex is lifted to (x, y, elevation read before the loop),
                        // filtered and reduced to 2D again.
                        for (int i = 0; i < lwp.Vertices.Count; i++)
                        {
                            var v = lwp.Vertices[i];
                            var q = f(new XYZ(v.Location.X, v.Location.Y, elev));
                            v.Location = new XY(q.X, q.Y);
                            // Elevation is overwritten on each vertex, so afterwards it holds the
                            // Z of the last vertex; with no vertices it stays unchanged.
                            lwp.Elevation = q.Z;
                        }
                        return;
                    }

                case Polyline2D pl2:
                    foreach (var v in pl2.Vertices)
                        v.Location = f(v.Location);
                    return;

                case Polyline3D pl3:
                    foreach (var v in pl3.Vertices)
                        v.Location = f(v.Location);
                    return;

                case PolyfaceMesh pm:
                    foreach (var v in pm.Vertices)
                        v.Location = f(v.Location);
                    return;

                case PolygonMesh pg:
                    foreach (var v in pg.Vertices)
                        v.Location = f(v.Location);
                    return;

                // Splines
                case Spline sp:
                    // Control points and fit points are filtered independently; knots and weights
                    // are not touched.
                    for (int i = 0; i < sp.ControlPoints.Count; i++)
                        sp.ControlPoints[i] = f(sp.ControlPoints[i]);
                    for (int i = 0; i < sp.FitPoints.Count; i++)
                        sp.FitPoints[i] = f(sp.FitPoints[i]);
                    return;

                // Blockeinfügung: bis in die letzten Attribute
                case Insert ins:
                    // Only the insertion point moves; the block's own entities are not visited
                    // here.
                    ins.InsertPoint = f(ins.InsertPoint);
                    foreach (var atr in ins.Attributes)
                        Entitaet(atr, welt);
                    return;

                // Texte
                case TextEntity t:                  // Text / Attribut
                    // Both points are filtered, whichever of them the text alignment actually
                    // uses.
                    t.InsertPoint = f(t.InsertPoint);
                    t.AlignmentPoint = f(t.AlignmentPoint);
                    return;

                case MText mt:                      // MehrfachText (mehrzeilig)
                    mt.InsertPoint = f(mt.InsertPoint);
                    return;

                // Führungslinien
                case Leader lead:
                    for (int i = 0; i < lead.Vertices.Count; i++)
                        lead.Vertices[i] = f(lead.Vertices[i]);
                    return;

                // Doppellinien
                case MLine ml:
                    ml.StartPoint = f(ml.StartPoint);
                    foreach (var v in ml.Vertices)
                        v.Position = f(v.Position);
                    return;

                // Schraffuren (Seed u. Begrenzungspfad)
                case Hatch ha:
                    {
                        var elev = ha.Elevation;
                        // Wraps the OCS filter so that every transformed point also updates the
                        // hatch elevation with its resulting Z; the last point processed
                        // determines the final value.
                        PunktFilter fh = p => { var q = f(p); ha.Elevation = q.Z; return q; };
                        for (int i = 0; i < ha.SeedPoints.Count; i++)
                        {
                            var sp = ha.SeedPoints[i];
                            // Seeds and all edges are lifted at the elevation read before any
                            // change, not at the value fh has just written.
                            var q = fh(new XYZ(sp.X, sp.Y, elev));
                            ha.SeedPoints[i] = new XY(q.X, q.Y);
                        }
                        // Edges of every boundary path go through Hatchkante with the same lifting
                        // height and wrapped filter.
                        foreach (var path in ha.Paths)
                        {
                            foreach (var edge in path.Edges)
                                Hatchkante(edge, elev, fh);
                        }
                        return;
                    }

                // Bemaßung (alle Varianten): eigene Punkte, dann Definitions- und Textmittelpunkt
                case DimensionAligned da:
                    // The two extension-line points are filtered first, then the shared definition
                    // and text points in Bemassung.
                    da.FirstPoint = f(da.FirstPoint);
                    da.SecondPoint = f(da.SecondPoint);
                    Bemassung(da, f);
                    return;

                case DimensionAngular2Line aw:
                    aw.FirstPoint = f(aw.FirstPoint);
                    aw.SecondPoint = f(aw.SecondPoint);
                    aw.AngleVertex = f(aw.AngleVertex);
                    Bemassung(aw, f);
                    return;

                case DimensionAngular3Pt aw3:
                    aw3.FirstPoint = f(aw3.FirstPoint);
                    aw3.SecondPoint = f(aw3.SecondPoint);
                    aw3.AngleVertex = f(aw3.AngleVertex);
                    Bemassung(aw3, f);
                    return;

                case DimensionDiameter dd:
                    dd.AngleVertex = f(dd.AngleVertex);
                    Bemassung(dd, f);
                    return;

                case DimensionRadius dr:
                    dr.AngleVertex = f(dr.AngleVertex);
                    Bemassung(dr, f);
                    return;

                case DimensionOrdinate dord:
                    dord.FeatureLocation = f(dord.FeatureLocation);
                    dord.LeaderEndpoint = f(dord.LeaderEndpoint);
                    Bemassung(dord, f);
                    return;

                // Catches every dimension type not listed above, filtering only its definition
                // point and text midpoint.
                case Dimension dim:                 // allgemeine Form
                    Bemassung(dim, f);
                    return;

                // SOLID/TRACE
                case Solid sol:
                    // All four corners are filtered, including a fourth corner equal to the third.
                    sol.FirstCorner = f(sol.FirstCorner);
                    sol.SecondCorner = f(sol.SecondCorner);
                    sol.ThirdCorner = f(sol.ThirdCorner);
                    sol.FourthCorner = f(sol.FourthCorner);
                    return;

                case Face3D fa:
                    fa.FirstCorner = f(fa.FirstCorner);
                    fa.SecondCorner = f(fa.SecondCorner);
                    fa.ThirdCorner = f(fa.ThirdCorner);
                    fa.FourthCorner = f(fa.FourthCorner);
                    return;

                // XLINE-Konstruktionslinien
                case XLine xl:                       // Konstruktionslinie
                    // Only the base point moves; the direction vector is unchanged.
                    xl.FirstPoint = f(xl.FirstPoint);
                    return;

                case Ray ry:
                    ry.StartPoint = f(ry.StartPoint);
                    return;

                // Form mit Einfügepunkt
                case Shape sh:
                    sh.InsertionPoint = f(sh.InsertionPoint);
                    return;

                // Only the insertion point is filtered, not the clip boundary vertices.
                case CadWipeoutBase wo:             // WipeOut und Rahmen
                    wo.InsertPoint = f(wo.InsertPoint);
                    return;

                // Flächennetz
                case Mesh ms:
                    // Mesh vertices are replaced by index, so the list keeps its length and order.
                    for (int i = 0; i < ms.Vertices.Count; i++)
                        ms.Vertices[i] = f(ms.Vertices[i]);
                    return;

                // Toleranzsymbole
                case Tolerance tolerance:
                    tolerance.InsertionPoint = f(tolerance.InsertionPoint);
                    return;
            }
        }

        /// <summary>
        /// Definitions- und Textmittelpunkt einer Bemaßung.
        /// </summary>
        private static void Bemassung(Dimension d, PunktFilter f)
        {
            // Reached with the unwrapped filter for Dimension entities, because Entitaet excludes
            // Dimension from wrapping.
            d.DefinitionPoint = f(d.DefinitionPoint);
            // The text midpoint alone is converted through the dimension's OCS when its normal is
            // not +Z.
            PunktFilter ft = IstRegelrichtung(d.Normal) ? f : ImWeltsystem(f, d.Normal);
            d.TextMiddlePoint = ft(d.TextMiddlePoint);   // Textmittelpunkt im OCS
        }

        /// <summary>
        /// Linien und Bögen einer Schraffurkante. Alle Punkte in OCS,
        /// Schraffur in der Regel flach: alle auf einer gemeinsamen Höhe.
        /// </summary>
        private static void Hatchkante(Hatch.BoundaryPath.Edge kante, double z, PunktFilter f)
        {
            // Lifts a 2D edge point to height z, filters it and drops the resulting Z.
            XY Zwei(XY v) { var q = f(new XYZ(v.X, v.Y, z)); return new XY(q.X, q.Y); }
            switch (kante)
            {
                case Hatch.BoundaryPath.Line li:
                    li.Start = Zwei(li.Start);
                    li.End = Zwei(li.End);
                    return;
                case Hatch.BoundaryPath.Arc ar:
                    // Arcs move by their centre only; radius and angles are unchanged.
                    ar.Center = Zwei(ar.Center);
                    return;
                case Hatch.BoundaryPath.Ellipse el:
                    // Only the centre moves; the major-axis vector is kept as stored.
                    el.Center = Zwei(el.Center);
                    return;
                case Hatch.BoundaryPath.Polyline pl:
                    for (int i = 0; i < pl.Vertices.Count; i++)
                    {
                        var v = pl.Vertices[i];
                        // X and Y are lifted at height z for the filter.
                        var q = f(new XYZ(v.X, v.Y, z));
                        // The original third component of each vertex is kept rather than the
                        // filtered Z.
                        pl.Vertices[i] = new XYZ(q.X, q.Y, v.Z);
                    }
                    return;
                case Hatch.BoundaryPath.Spline sp:
                    for (int i = 0; i < sp.ControlPoints.Count; i++)
                    {
                        var v = sp.ControlPoints[i];
                        var q = f(new XYZ(v.X, v.Y, z));
                        // As for polyline edges, the third component of each control point
                        // survives unchanged.
                        sp.ControlPoints[i] = new XYZ(q.X, q.Y, v.Z);
                    }
                    for (int i = 0; i < sp.FitPoints.Count; i++)
                        sp.FitPoints[i] = Zwei(sp.FitPoints[i]);
                    return;
            }
        }
    }
}

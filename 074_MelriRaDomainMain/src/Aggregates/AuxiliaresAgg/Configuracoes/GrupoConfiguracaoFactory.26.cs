/*
 * Builds configuration-group objects from settings stored on the factory. Each fluent Setar method
 * stores one option value in a private field and returns the same factory. Criar<T> later passes
 * those stored fields, in a fixed constructor order, into the group type chosen by T. Calls depend
 * on order: every setter must run before Criar, because Criar only reads the fields as they stand
 * at that moment. Some fields feed more than one group, so one setter can change several created
 * objects. The class is partial and both members shown are virtual.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Industrias;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        
        
        /// <summary>
        /// Takes the option as the general Tipo type and keeps it only if it is a Boleano. The new
        /// setting is built from the boolean alone, so the Tipo's titulo is not carried over.
        /// Returning this lets calls chain, e.g.
        /// factory.SetarUtilizarFuncionalidadeSegmentacaoItensOrcamento(new Boleano(true,
        /// t)).Criar&lt;Saida&gt;().
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarUtilizarFuncionalidadeSegmentacaoItensOrcamento(Tipo utilizarFuncionalidadeSegmentacaoItensOrcamento )
        {
            // The as cast yields null instead of throwing when the argument is null or is another
            // kind of Tipo, such as DataHora or Lista.
            Boleano valor = utilizarFuncionalidadeSegmentacaoItensOrcamento as Boleano;

		    // When the cast result is reported as null, the call returns without touching
		    // nkbIJaGc06w, so any earlier value stays and a wrongly typed argument is ignored
		    // silently rather than raising an error.
		    if (HelperObject.IsNull(valor))
                return this;

            // In Criar this field is passed only to Saida, as its last constructor argument, so no
            // other group built there sees this setting.
            nkbIJaGc06w = new UtilizarFuncionalidadeSegmentacaoItensOrcamento(valor.Valor);

            return this;
        }
     
    
    /// <summary>
    /// Picks the group by comparing the simple name of T against fixed strings, then builds that
    /// group from the current field values. The result goes through as T, so a mismatch gives null
    /// rather than an exception. For example, a T whose name matches no case builds an Auxiliar,
    /// and unless Auxiliar is T or derives from it the caller receives null.
    /// </summary>
    public virtual T Criar<T>() where T : GrupoConfiguracao
    {
        // Name has no namespace, so a different class that is also called Geral takes the Geral
        // branch, and because the built Geral is not that T, the cast returns null.
        var typeName = typeof(T).Name;
        switch (typeName)
        {
            case "Geral":
                // Arguments must match the Geral constructor's parameter order exactly.
                // tCiImf8YyC3 is also passed to Saida, so one stored value configures both groups.
                return new Geral(PfeI53vxEuZ, K4JI52x9CYS, e5wI5iEKAqt, xFiImM60en7, nhIIKZ2clhS, p1eI70F2sFj, IktI7kBetne, LQgI7lSXklI, XlrI7YAXIiv, hodI7gVZ4PT, TisI7SRAPZa, aJuIC9NeqZS, O9fICkBoo7T, aR9ICM6Wjgw, O5DICbVOOx5, B6dICGrDTQ0, NFoICoVSVWu, qrPICfucSYX, CAvICNBL2sd, EZOIC5cjFaP, QEbICKk0bXA, ft2ICm7R4JX, EYrICp3stNj, B3rICYWGZjW, tdlIC7LsTok, QMuICCFExn5, JBdICxu5FSP, AYqICq0Sw3K, yN9IC1FBanG, TFoICSmuF3d, JOCICZLjNWj, jblIC44GaPe, I96ICzAddTw, k9AIxrgjvAw, SXKIxyGGId2, Ve3IxeDwUaS, pYGIxIqL4HF, oB2IxX7HV9m, QcpIxNI5UWF, M5oIxV1Tt4M, G85IxQQWqlp, rCNIxngyN1y, Gy7Ix51Kqb8, GQFIKjqbAJt, aiuIxmtvoyn, iISIx7aLIFy, pRnIxC6cQGh, B40Ixx79ORu, UiPIxptOmpk, z9wIx6lcP1e, r6TIxdmrH5y, lg0Ixllkm5x, Bk2IxYdVpjg, tCiImf8YyC3, duCIxOiKNp4, l0VIxcBkRJh, F64Ixtitovc, tgjIx2WgqoS, MivIprWowiY, BHAIpyt2bEr, g6vIpI1wkDo, k63IpVhB87O, TZUIpQ7tHus, fymIpJN5sJO, vTTIp6W8COa, QwBIxsSVHET, ihGIxKVGlkY, xqNIp11KWWk, rpTIpcuqc00, YUUIpn1xtYM, EMuIpBdQPL7, PiOIxBHUjll, L5EIW8cfXBD, TbAIWSd2P9F, BPvIWZikXWA, OaTIW9GmPqm, R22IWUOBNXO, siNIWEDEeny, aZHIWFbPVYA, V0cIWT6DhwB) as T;
            case "Saida":
                // Saida takes the longest argument list. KXdI7UwiKKp is shared with Entrada, and
                // nkbIJaGc06w, set by the segmentation setter above, comes last.
                return new Saida(VFLIKH1satE, nuNICsOElNL, snZIKaqs3Y5, o3yIKwRa4jM, mFKIKLCsHi3, c9fIK90G8Ij, vb0ImN8o5Qm, ak4I5grOcaY, iJtI54Enoj5, iG2I5ZZ5Arp, SZ3I5zqT7tP, VL2I7pWG1YF, rPDI7WkXsYq, mMLIKr7n435, UZVIKyLYnam, clvIK08pBFC, E91IKkHPBns, BkyIKMTXZrT, nofIKba1AEt, kn7Im0XAjOM, zIyIKGEQYME, nChIm9DqxXI, hCwImUDQYa0, FAfImb1Ybd4, ilyImGK7GDU, BNIImoncn1y, P4QIKNS3UgS, pn3IK59QKCy, PrKIKKJQUIW, rtIIKmc7nRi, cTiIK77vmyg, i5UIKCjtiNj, YFGIKxN1MWm, YyeIKphnL22, vvUIKW2aE2y, O87IKJ7iLFq, UdTIK6yHtsP, ktHIKd9oiAi, y2SIKhr1oxS, JgVIKcGFk2I, VMHIKthIkUU, VpJIKBG4DwR, j9rIKPao42e, OZTIK2pmWNv, p9JIK8IEh1G, Js2IKv0ovIp, mD3IKqUnRdg, chYIK1KoohS, ByyIK30wF3l, CdEIKiyLSPq, RIGIK49NdSv, YCCIKz32IkC, NMqImrvpNDU, qsRImIvb21L, taCImVx0BvC, Y9nImQj6Sjx, YckImnugIfj, TPrImHr8iKj, mufImwlaZuW, QucImLwuHIF, VylImXIOC9k, juSImaSBuhB, gkWImR3udRo, fZ6IKuWvlPi, hG1I7oTyUE9, gSMI7fRDw3M, up2ImEegUEE, qv5ImFbSCs4, R5OImTOU2Yw, fh5ImkyEMQs, tCiImf8YyC3, hmNIm5elJGQ, NuuImKKk802, PESImmDBPCA, agxIm7Cxrgr, AZIImC3GpHk, r57ImWTSFZP, Go6ImJ3v8gr, G6OIm6hEwrM, W9jImdQYq1k, LQbImlBnX40, WLEImOOqZev, rRHIm1xKbaB, zIJImcaHfWr, sIjImtsBuP9, wllImBSXnci, GmOImP0lJoi, uNAIm2Euucr, MZJIm31bYj7, dhvI7AibL1I, auHI7DfF3qP, vpxImiilXEb, T9hIm8mSqZL, zJRImvrKWlN, U68ImuPT6NR, L2DImg9Coc0, y4hImSwVj21, RPYI7yf6BV7, aOdI7eKUkwd, r31IKgD9pAg, mynIKSDJVvV, FZSI7Xq2GGF, MqYI7alZL1U, fF7I7RJNi03, YRyImZDBkSw, zhDI79ymqu6, KXdI7UwiKKp, VnrI7E5wu3b, uX5I7FNAjHv, FJlI7TC2kqy, URvI7M1wHjK, akUI7b5qlGk, NYsI7GJfOTK, p2tI7JIkMru, GKTI766olJg, d93I7djS4tm, S5jI7OsHwKS, SarI7hg3EcJ, lKdI7qBEfPM, U0YI71roqoK, aTcI7cXDlXl, z8wI7uJcUr6, xMyI7Za8JVv, cTKICApUvuk, YJkICDbH83B, kmiICH5j2gi, kI5ICwUp1N6, fvHICLh9fpN, CZGICX31rp9, lHpICabgaxm, j1MICRRG0hH, GOKICWS9Gf9, Ge6IC64dfji, ISVI5B1VGs6, pS4I5PH9uFW, kUlIm4feOtS, AjwICJdrR9X, rbAICOcIuIQ, WITICByD2Uf, jekICPxGjHT, sFiIC2c9qMU, LGPIC3JOmxx, yewIC8pXxrV, D9RICvvY230, coJICuPUGJ2, vO8IxA9c0pa, UxuIxDVTnSu, dUwIxjdFvyZ, dJZIxH9M1rt, PIsIxwjCLLs, aweIxLSek3G, ggQIxaMR6uX, yvuIxRsbDPw, L53Ix92gZyj, ltGIxEXWLCE, aI3IxTiWcmc, r6UIx021nme, iZVIxkBNBFX, rFUIxMqUqRw, liMIxbCELkN, lFgIxGjLr2H, qf3IxoRenvQ, i5EIxfWprn5, Kl3IxW8fY9v, nHBIxJ0DpuU, c5EIxhNZI4N, iZkIxqv9SC2, Ji4Ix1fCUGp, oPBIxPfQ4DG, DqMI5S9lHMc, IVMIx3Ddn2G, hnMIxiOVm0I, R7eIx891cZy, M8vIxv6KJeU, vYoIxuy2Lxc, PESIxgKjV00, aHlIx4cee2f, pGnIxzubb2o, n2fIpe5jIBs, A4iIpAg0ZJf, w5VIpDro0yY, XYfIpjxYicF, YjeIpH0TLRX, jDDIpwamtf3, dl6IpLqEeLR, aA6IpXMm3QG, aPvIpapqwC0, rBbIpRlpjsK, B67Ip92bb9h, CoYIpU1YQ1O, Eu9IpE2PrXT, wrxIpFkRxZ4, F8JIpTPEReg, AXFIp0IYupZ, nXgIpk1lOdO, l6QIpM2ygDt, RcuIpbMMgrY, FsaIpGc9DwG, xwuIpovwGXl, RpSIp7IAm6J, JyvIpCx0poO, aMJIpxQ86ZU, aYWIpp01ffh, uLSIpWwJF6y, KDWIpdZm6GO, JahIplx3pbP, MC4IpqvIJV5, jfRIp4Bh8uN, AwlIpzkHiAH, nN8ImhcJBMR, Lo7IWVfPy3H, fSEIWQyLUhe, LVRIWn0j0PC, Ej8IWsmxh6d, JvlIWAXkfpR, ESTIWDKjVPI, reeIWjZTfyk, SjPIWHZdQPc, vGqIWX1kksO, FkwIWaTEmbE, glSIWRm4sAd, O4oIW0J2kf2, qhRImqABbRQ, SwUIWkm5SFl, VQWIWbPAcqo, IV1IWG1U5rK, IijIWoQwJTF, oZBIWfyfSIC, TNyIWYK1BEi, mxRIWOSOFbl, G5cIWhMDu6t, umtIWq9QOTH, p3LIW1f9wUg, xAsIWcijP1o, c1lIWtTexGb, lY6IWBgmEfc, wQIIWPFHRrW, IpiIW2Fpmq4, tQJIW3P4r3g, URmIWijW0V8, cVbIWv5tAnq, Q4LIWurjLSG, EZwIWgrs8av, LRiIJXZyfjl, nkbIJaGc06w) as T;
            case "Entrada":
                return new Entrada(h6cIKXR2Ked, PlbIKoS9VwH, LqfIKRVJlT1, QDAIKOZ0Wjm, wiXImxopZGN, dAOImpEHIBx, RgxImY2Ap0t, WwQImzfSmA3, a9FI7rQOd4y, visI7IE1hRZ, KXdI7UwiKKp, z5NI7N1EQMD, TlpI75ZxPLB, oeoI7KOk0qF, BbfI7vQXAy8, V8BI74BkYQE, yevI7zTx15p, DYUICrwFPx5, zCSICy6G4dk, ayTICl1vaa0, zPnIChTxFyc, KDFIKfsLGKM, DttICePO3Vu, toQIpY2QPKb, LrNIWNyLR0Y, tUxIW5QHaku, dB8IWKxMYiW, qS2IWm2SJgL, HiPIW70EqV7, SXeIWCUn12X, xnfIWxP6r2F, QhwIWpjwgnD, EqOIWWtQkGB, MSvIWJmovvZ, GQbIW69H00i, wriIWdRWbnT, aptIWlYS5sm) as T;
            case "Financeiro":
                return new Financeiro(TdcIKVB0TSg, Jc5IKQj9X6U, estIKEvfvR9, kT6I5vSQ5tn, Nu4IKeqeiDB, YJHIKIh4wZ6, cYZIKniNUdb, WT7I58H3txP, QMSIKlOYZ8m, iBIIKYf9b6N, uK7ImyTIbPY, PUpImeDFlZC, D5MImsVfGWT, xGDIpt9Yd9l, sGcImAReq3G, uopImDWKNh9, lpII7Vgxr0e, j83I7QpYigT, vlvI7nhOGCw, hKiI7syEwIM, H4GImj7obDG, lvKICdhv5dK, BqLIxUEWNEQ, FZfIxFQuGDw, f38IKDNnYGr, F5AIpsohPiE, cGbIpfYtOaa, W8BIpNhO4yU, gkGIp52ScAY, WH9IpKtCpOX, GbVIpmwOsgA, M45IpOi5Mfr, OneIph4pWpR, FhxIWrZOX86, xqkIWwqUGlN, MyBIWL3pskx) as T;
            case "Industria":
                return new Industria(s6oI7jhJQli, FymI7HGSiox, DmoI7LyCWlk, KhFI7wMacYt, kt8IWM8UAAI) as T;
            case "AutoatendimentoRestaurante":
                return new AutoatendimentoRestaurante(NvkI7thxv34, Q7SI7Be62eT, aDVI7PogNy4, PhpI73xsWRr, x9bI7i4cJwp, vjFI78EvJil, oihICjqRphp, TEXICU2RgtE, m1MICEPKNpL, w0JIWyQkDRs, A42IWe4rmfJ, ntEIWIJsQJN, aJ2I72NdVBK, DCWICF0KZft, zKgICTlDOmk, n3WIC0tvM5C) as T;
            case "Ecommerce":
                return new Ecommerce(BIWICILJnwy, AtPICVspOyu, gsAICQrrJ6r, unrICgJ7tGm, ayJICntVCca) as T;
            case "Automacao":
                return new Automacao(qnUIp21kkaj, HsBIp3UnPsP, sNCIpi19TIT, T63Ip84Svfu, kPNIpvV5c0O, hhfIpuOde91, iJ4IpgMe4X1, qjIIpSGHfJJ, pePIpZoNYrS) as T;
            // Any other name, including Auxiliar itself, lands here, so an unknown group type
            // never raises an error.
            default:
                return new Auxiliar(qYLIKTi78Ch, XxLIKAdsQHx, G45IKsjTymB, FkoIKUIovAR, AI1IKFPHZG6, VJtI5ucMWGW, nVYICcwipXT, sYeICtg6A6b, trrI7m9aXKI, DxcI77t9PXr, rYSI7CAZXbi, PwmI7xeM4Ay, OhHICiN1kZq, xhvIxST1mbF, hHWIxZDvvOj, pwyIpPOc6AY, t74IW4eISJv, EUXIWzEw1Ua, uW0IJrd0L5D, tYAIJyc7GE1, eYKIJec2ZaV, zFaIJIrq9KI, YAKIJVDU93C, gaOIJQlkZZt, sTuIJsBB7uU, d2cIJAM3Wkl, nxJIJDF6xC6, Og0IJjcDirQ, iX1IJHFTlLW, SYAIJww8xVV, JlnIJLlwqSY, YNdIJnBQjT3) as T;
        }
    }
         
    }
}

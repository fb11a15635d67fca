/*
 * Defines one file class per layout version, each derived from the previous one. Base constructors
 * run first, so each constructor replaces only the blocks that differ from its parent and inherits
 * the rest. Versions 018, 019 and 020 add nothing to 017. The chain runs 010, 011, 012, 013, 014,
 * 016, 017, 018, 019, 020.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes
{
    using Bloco0;
    using BlocoB;
    using BlocoC;
    using BlocoD;
    using BlocoK;
    using Bloco1;

    public class SpedFiscalArquivoVersao010 : SpedFiscalArquivoDefault
    {
        /// <summary>
        /// First version to assign BlocoK, giving it the default K block alongside a versioned
        /// block 0.
        /// </summary>
        public SpedFiscalArquivoVersao010()
        {
            Bloco0 = new Bloco0Versao010();
            BlocoK = new BlocoKDefault();
        }
    }

    public class SpedFiscalArquivoVersao011 : SpedFiscalArquivoVersao010
    {
        public SpedFiscalArquivoVersao011()
        {
            Bloco0 = new Bloco0Versao011();
            BlocoK = new BlocoKVersao011();
        }
    }

    public class SpedFiscalArquivoVersao012 : SpedFiscalArquivoVersao011
    {
        public SpedFiscalArquivoVersao012()
        {
            // Only block D and block K change here; block 0 stays the 011 version.
            BlocoD = new BlocoDVersao012();
            BlocoK = new BlocoKVersao012();
        }
    }

    public class SpedFiscalArquivoVersao013 : SpedFiscalArquivoVersao012
    {
        public SpedFiscalArquivoVersao013()
        {
            // BlocoB is null in 010 through 012 and is first assigned here, so only 013 and later
            // emit block B.
            BlocoB = new BlocoBDefault();
            BlocoC = new BlocoCVersao013();
            Bloco1 = new Bloco1.Bloco1Versao013();
        }
    }

    /// <summary>
    /// Identical to 017; exists so the version can be chosen by its own type.
    /// </summary>
    public class SpedFiscalArquivoVersao018 : SpedFiscalArquivoVersao017
    {
        public SpedFiscalArquivoVersao018()
        {
        }
    }

    /// <summary>
    /// Inherits block 0, C and 1 from 014 through 016, replacing only blocks E and K.
    /// </summary>
    public class SpedFiscalArquivoVersao017 : SpedFiscalArquivoVersao016
    {
        public SpedFiscalArquivoVersao017()
        {
            BlocoE = new BlocoE.BlocoEVersao017();
            BlocoK = new BlocoK.BlocoKVersao017();
        }
    }

    public class SpedFiscalArquivoVersao016 : SpedFiscalArquivoVersao014
    {
        public SpedFiscalArquivoVersao016()
        {
            // Only block C differs from 014.
            BlocoC = new BlocoC.BlocoCVersao016();
        }
    }

    public class SpedFiscalArquivoVersao014 : SpedFiscalArquivoVersao013
    {
        public SpedFiscalArquivoVersao014()
        {
            // Replaces the block 0, C and 1 objects set by 013; the others come from 013 and
            // earlier.
            Bloco0 = new Bloco0Versao014();
            BlocoC = new BlocoCVersao014();
            Bloco1 = new Bloco1Versao014();
        }
    }

    public class SpedFiscalArquivoVersao020 : SpedFiscalArquivoVersao019
    {
        public SpedFiscalArquivoVersao020()
        {
        }
    }

    public class SpedFiscalArquivoVersao019 : SpedFiscalArquivoVersao018
    {
        public SpedFiscalArquivoVersao019()
        {
        }
    }
}

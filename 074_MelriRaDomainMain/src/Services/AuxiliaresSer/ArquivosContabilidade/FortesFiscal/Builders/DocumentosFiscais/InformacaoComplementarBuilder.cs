/*
 * Collects distinct complementary-information texts, gives each a sequential integer code, and
 * turns them into Cdf records. One shared instance comes from GetInstance, so codes build up
 * across every caller of it. AdicionarInformacaoComplementar is called while documents are
 * assembled to get a code, and Build then emits one Cdf per stored text.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais
{
    public class InformacaoComplementarBuilder
    {
        private static InformacaoComplementarBuilder _instance;
        private IList<InformacaoComplementar> _informacoesComplementares;
       
        //Construtor
        private InformacaoComplementarBuilder()
        {
            InformacoesComplementares = new List<InformacaoComplementar>();
        }

        //Propriedades
        public virtual IList<InformacaoComplementar> InformacoesComplementares
        {
            get { return _informacoesComplementares; }
            protected set { _informacoesComplementares = value; }
        }

        //Métodos
        public static InformacaoComplementarBuilder GetInstance()
        {
            // The first call creates the instance and later calls return that same object.
            return _instance ?? (_instance = new InformacaoComplementarBuilder());
        }

        public virtual int AdicionarInformacaoComplementar(string informacaoComplementarAdicionar)
        {
            if (string.IsNullOrEmpty(informacaoComplementarAdicionar))
            {
                // Returns 0 for null or empty text, which cannot clash with a real code because
                // codes start at 1.
                return 0;
            }

            // Matching ignores case, so "Obs" and "OBS" get the same code and the stored spelling
            // is whichever came first.
            var informacaoComplementarComparar = informacaoComplementarAdicionar.ToLower();
            var informacaoComplementar = InformacoesComplementares.FirstOrDefault(x => x.Descricao.ToLower().Equals(informacaoComplementarComparar));

            if (informacaoComplementar != null)
            {
                return informacaoComplementar.Codigo;
            }

            // The code is the list count plus one: with two texts stored, a third distinct text
            // gets code 3.
            var novaInformacaoComplementar = new InformacaoComplementar(InformacoesComplementares.Count + 1, informacaoComplementarAdicionar);
            InformacoesComplementares.Add(novaInformacaoComplementar);

            return novaInformacaoComplementar.Codigo;
        }

        public virtual IEnumerable<Cdf> Build()
        {
            // Yields one Cdf per stored entry, in the order the entries were added.
            return InformacoesComplementares.Select(informacaoComplementar => Cdf.Criar().ComCodigo(informacaoComplementar.Codigo).ComDescricao(informacaoComplementar.Descricao)).ToListEmptyWhenNull();
        }

        public class InformacaoComplementar
        {
            //Construtor
            public InformacaoComplementar()
            {
            }

            public InformacaoComplementar(int codigo, string descricao)
            {
                Codigo = codigo;
                Descricao = descricao;
            }

            //Propriedades
            public virtual int Codigo { get; protected set; }
            public virtual string Descricao { get; protected set; }
        }
    }
}

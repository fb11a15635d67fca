/*
 * Generation types offered in step one: one file per state or a single file. Each has a fixed
 * Descricao that step one stores and matches to restore the choice. Selecionar prepares the type
 * when it is chosen, and ObterUFArquivo returns the UF that goes into the DTO and the file name.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using System.Collections.Generic;

namespace Otus.Modulo.GeradorArquivosSintegra.ViewModels
{
    public abstract class TipoGeracaoArquivoSintegra : BindableBase
    {
        public abstract void Selecionar();
        public abstract UFDto ObterUFArquivo();

        protected TipoGeracaoArquivoSintegra(string descricao)
        {
            Descricao = descricao;
        }

        public string Descricao { get; }
    }

    public class PorUnidadeFederacao : TipoGeracaoArquivoSintegra
    {
        private readonly Func<IEnumerable<UFDto>> _obterUfs;
        private readonly UFDto _ufPosicionar;

        public PorUnidadeFederacao(Func<IEnumerable<UFDto>> obterUfs, UFDto uFPosicionar) : base("Por unidade federação")
        {
            _obterUfs = obterUfs;
            _ufPosicionar = uFPosicionar;
        }

        public Lista<UFDto> Ufs { get; set; }

        public override void Selecionar()
        {
            ObterUfs();
        }

        /// <summary>
        /// Ufs is null until Selecionar has run, so calling this first throws a
        /// NullReferenceException.
        /// </summary>
        public override UFDto ObterUFArquivo()
        {
            return Ufs.ItemSelecionado;
        }

        /// <summary>
        /// Each call disposes the previous list and rebuilds it from the delegate, so the UFs match
        /// the period in effect when the type is selected. The UF given at construction is then
        /// reselected by Sigla.
        /// </summary>
        private void ObterUfs()
        {
            Ufs?.Dispose();
            Ufs = new Lista<UFDto>();
            Ufs.Adicionar(_obterUfs());

            if (HelperObject.IsNotNull(_ufPosicionar))
                Ufs.Posicionar(x => x.Sigla.Equals(_ufPosicionar.Sigla));
        }
    }

    public class Unico : TipoGeracaoArquivoSintegra
    {
        public Unico() : base("Único")
        {
        }

        public override void Selecionar()
        {
        }

        public override UFDto ObterUFArquivo()
        {
            // Returns a new UFDtoNull on each call rather than null, so callers reading Sigla,
            // such as NomeArquivo, have an object to read.
            return new UFDtoNull();
        }
    }
}

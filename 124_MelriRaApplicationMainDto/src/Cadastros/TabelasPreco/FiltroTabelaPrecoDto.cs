using System;

namespace MelriRa.Application.Main.Dto.Cadastros.TabelasPreco
{
    public class FiltroTabelaPrecoDto : FiltroDto
    {
        private TabelaPrecoDto _tabelaPrecoDto = new TabelaPrecoDtoNull();
        public virtual TabelaPrecoDto TabelaPrecoDto
        {
            get
            {
                if (_tabelaPrecoDto == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.FiltroTabelaPrecoDto::TabelaPrecoDto()"));
                return _tabelaPrecoDto;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.FiltroTabelaPrecoDto::TabelaPrecoDto()"));
                _tabelaPrecoDto = value;
            }
        }

        /// <summary>
        /// Plain decimals with no range check; nothing here relates them to the table's own
        /// PercentualComissao.
        /// </summary>
        public virtual decimal Percentual { get; set; }

        public virtual decimal PercentualComissaoItem { get; set; }
    }
}

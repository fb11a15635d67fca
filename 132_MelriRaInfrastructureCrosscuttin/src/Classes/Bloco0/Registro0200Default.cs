using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    /// <summary>
    /// Item record of block 0. Its line count includes every child list, so children must be added
    /// through these lists to be counted.
    /// </summary>
    public class Registro0200Default : Registro, IRegistro0200
    {
        #region Variaveis

        private string _codItem;
        private string _descrItem;
        private string _unidInv;
        private string _codNcm;
        private string _codBarra;
        private int _tipoItem;

        #endregion

        #region Construtores

        /// <summary>
        ///     Construtor sem parametro
        /// </summary>
        public Registro0200Default()
        {
            // Registro0210 is not created here, so in this base class AdicionarRegistro0210 does
            // nothing and Contador counts zero 0210 lines until a subclass creates the list.
            Registro0205 = new List<IRegistro0205>();
            Registro0206 = new List<IRegistro0206>();
            Registro0220 = new List<IRegistro0220>();
            Registro0221 = new List<IRegistro0221>();
        }

        #endregion

        #region Propriedades

        /// <summary>
        ///     Ocorrencia do Registro
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;

        /// <summary>
        ///     Identificação do Registro Bloco
        /// </summary>
        public override string REG => "0200";

        /// <summary>
        ///     Código do item
        /// </summary>
        public string COD_ITEM
        {
            get
            {
                // Validation happens on read, so each call to the getter, including every Layout
                // call, appends another message to Erros.
                if (string.IsNullOrWhiteSpace(_codItem))
                    Erros.Add("Campo Código do item não foi informado.");
                return _codItem;
            }
            set { _codItem = value; }
        }

        /// <summary>
        ///     Descrição do item
        /// </summary>
        public string DESCR_ITEM
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_descrItem))
                    Erros.Add("Campo Descrição do item não foi informado.");
                return _descrItem;
            }
            set { _descrItem = value; }
        }

        /// <summary>
        ///     Código de barra
        /// </summary>
        public string COD_BARRA
        {
            get
            {
                // Null becomes an empty string here, so the length test below cannot throw.
                _codBarra = _codBarra.ToStringOrEmpty();
                // Only lengths 8, 12, 13 and 14 pass through. For example a 13-character code is
                // kept, while an 11-character one is written as empty without any error.
                switch(_codBarra.Length)
                {
                    case 8:
                    case 12:
                    case 13:
                    case 14:
                        return _codBarra;
                    default:
                        return string.Empty;
                }
            }
            set { _codBarra = value; }
        }

        /// <summary>
        ///     Código anterior do item
        /// </summary>
        public string COD_ANT_ITEM { get; set; }

        /// <summary>
        ///     Unidade de medida
        /// </summary>
        public string UNID_INV
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_unidInv))
                    Erros.Add("Campo Unidade não foi informado.");
                return _unidInv;
            }
            set { _unidInv = value; }
        }

        /// <summary>
        ///     Tipo do item
        /// </summary>
        public int TIPO_ITEM
        {
            get { return _tipoItem; }
            set { _tipoItem = value; }
        }

        /// <summary>
        ///     Código NCM
        /// </summary>
        public string COD_NCM
        {
            get
            {
                // A missing NCM for item types 0 to 6 is only a warning. Other types, and a set
                // NCM, add nothing.
                if(_tipoItem.In(new[] { 0, 1, 2, 3, 4, 5, 6 }) && string.IsNullOrWhiteSpace(_codNcm))
                    Advertencias.Add("Campo Código da Nomenclatura Comum do Mercosul é obrigatório em alguns casos, verifique!");
                return _codNcm;
            }
            set { _codNcm = value; }
        }

        /// <summary>
        ///     EX_IPI
        /// </summary>
        public string EX_IPI { get; set; }

        /// <summary>
        ///     Código do gênero do item
        /// </summary>
        public int? COD_GEN { get; set; }

        /// <summary>
        ///     Código do serviço da lista
        /// </summary>
        public string COD_LST { get; set; }

        /// <summary>
        ///     Aliquota do ICMS interna
        /// </summary>
        public decimal ALIQ_ICMS { get; set; }

        public string CEST { get; set; }
        #endregion

        #region Metodos

        /// <summary>
        ///     Detalhamento em de outros identificadores para o item.
        /// </summary>
        public List<IRegistro0205> Registro0205 { get; set; }

        public IRegistro0205 CriarRegistro0205()
        {
            return new Registro0205Default();
        }

        public void AdicionarRegistro0205(IRegistro0205 registro0205)
        {
            Registro0205.Add(registro0205);
        }

        /// <summary>
        ///     Detalhe de combustíveis – REGISTRO VÁLIDO A PARTIR DA ENTRADA EM VIGOR DO CONVÊNIO ICMS 109/2009.
        /// </summary>
        public List<IRegistro0206> Registro0206 { get; set; }

        public IRegistro0206 CriarRegistro0206()
        {
            return new Registro0206Default();
        }

        public void AdicionarRegistro0206(IRegistro0206 registro0206)
        {
            Registro0206.Add(registro0206);
        }

        /// <summary>
        ///     Detalhamento da unidade de medida.
        /// </summary>
        public List<IRegistro0220> Registro0220 { get; set; }

        public IRegistro0220 CriarRegistro0220()
        {
            return new Registro0220Default();
        }

        public void AdicionarRegistro0220(IRegistro0220 registro0220)
        {
            Registro0220.Add(registro0220);
        }

        /// <summary>
        ///     Indicação do item correspondente ao produto específico para  classificação na Tabela 4.2.7, para os  produtos do  Anexo I do Ato COTEPE 09/08.
        /// </summary>
        public List<IRegistro0221> Registro0221 { get; set; }

        public IRegistro0221 CriarRegistro0221()
        {
            return new Registro0221Default();
        }

        public void AdicionarRegistro0221(IRegistro0221 registro0221)
        {
            Registro0221.Add(registro0221);
        }

        /// <summary>
        ///     Composição de mercadoria e Perdas no processo de industrialização.
        /// </summary>
        public List<IRegistro0210> Registro0210 { get; set; }

        public IRegistro0210 CriarRegistro0210()
        {
            return new Registro0210Default();
        }

        /// <summary>
        /// If the list is null the whole batch is dropped silently. A null batch with a list
        /// present goes straight to AddRange.
        /// </summary>
        public void AdicionarRegistro0210(IEnumerable<IRegistro0210> registros0210)
        {
            if(Registro0210.IsNull())
            {
                return;
            }
            Registro0210.AddRange(registros0210);
        }

        /// <summary>
        ///     Layout
        /// </summary>
        public override string Layout()
        {
            // Field order here is the record's column order. Each getter called here may add to
            // Erros or Advertencias as a side effect.
            return (string.Empty + REG.FormatarAlfanumericoSpedFiscal(4) + COD_ITEM.FormatarAlfanumericoSpedFiscal(60)
                   + DESCR_ITEM.FormatarAlfanumericoSpedFiscal(255) + COD_BARRA.FormatarAlfanumericoSpedFiscal(255)
                   + COD_ANT_ITEM.FormatarAlfanumericoSpedFiscal(60) + UNID_INV.FormatarAlfanumericoSpedFiscal(6)
                   + TIPO_ITEM.FormatarAlfanumericoSpedFiscal(2, Direcao.Esquerda, '0')
                   + COD_NCM.PreencherComCaractere(Direcao.Esquerda, 8, '0').FormatarAlfanumericoSpedFiscal(8)
                   + EX_IPI.FormatarAlfanumericoSpedFiscal(3) + (COD_GEN.HasValue? COD_GEN.FormatarAlfanumericoSpedFiscal(2, Direcao.Esquerda, '0') : string.Empty.FormatarAlfanumericoSpedFiscal(1))
                   + COD_LST.FormatarAlfanumericoSpedFiscal(5, false) + ALIQ_ICMS.FormatarNumericoSpedFiscal(6, 2)
                   + Formatos.Delimitador).Trim();
        }

        /// <summary>
        /// Retorna a quantidade de linhas que o registro irá gerar, incluindo os erros e os filhos
        /// </summary>
        public override int Contador => base.Contador + (Registro0205?.Sum(r => r.Contador) ?? 0)
            + (Registro0206?.Sum(y => y.Contador) ?? 0) + (Registro0210?.Sum(x => x.Contador) ?? 0)
            + (Registro0220?.Sum(r => r.Contador) ?? 0) + (Registro0221?.Sum(r => r.Contador) ?? 0);
        #endregion
    }
}

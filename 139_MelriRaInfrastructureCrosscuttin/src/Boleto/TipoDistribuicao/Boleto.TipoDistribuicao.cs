using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    /// <summary>
    /// Classe que encapsula o tipo de distribuicao do boleto.
    /// O tipo de distribuição existe em decorrência da pessoa que fica encarregada da emissão e distribuição dos boletos. No primeiro 
    /// caso, o banco é quem se encarrega do envio dos boletos para a residencia do sacado, deixando menos responsabilidade para o 
    /// sua própria empresa. Já no segundo caso é por conta da pessoa jurídica, a emissão e entrega do título ao sacado.
    /// </summary>
    public class TipoDistribuicaoBanese : AbstractTipoDistribuicao
    {
        /// <summary>
        /// Builds the Banese distribution type from a stored code. Any exception during loading is
        /// rethrown wrapped as "Erro ao carregar objeto", so the first cause sits two
        /// InnerException levels down.
        /// </summary>
        public TipoDistribuicaoBanese(int codigo)
        {
            try
            {
                CarregarTipoDistribuicao(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        /// <summary>
        /// Método para carregar o tipo de distribuicao.
        /// </summary>
        /// <param name="idCodigo"></param>
        private void CarregarTipoDistribuicao(int idCodigo)
        {
            try
            {
                // Casting an int to an enum never fails in C#, so any value, including 0 and
                // negatives, reaches the comparison below.
                var enumTipoDistribuicaoBanese = (EnumTipoDistribuicaoBanese)idCodigo;
                // Only ClienteDistribui is handled. Both branches store Codigo 2, so for Banese
                // the issuer always distributes, whatever idCodigo holds.
                if (enumTipoDistribuicaoBanese == EnumTipoDistribuicaoBanese.ClienteDistribui)
                {
                    Codigo = 2;
                    Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoBanese.ClienteDistribui);
                }
                else
                {
                    // The fallback description is a fixed literal, so changing the enum
                    // description does not change what unknown codes show.
                    Codigo = 2;
                    Descricao = "Cliente distribui";
                }                
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }        
    }

    /// <summary>
    /// Classe que encapsula o tipo de distribuicao do boleto.
    /// O tipo de distribuição existe em decorrência da pessoa que fica encarregada da emissão e distribuição dos boletos. No primeiro 
    /// caso, o banco é quem se encarrega do envio dos boletos para a residencia do sacado, deixando menos responsabilidade para o 
    /// sua própria empresa. Já no segundo caso é por conta da pessoa jurídica, a emissão e entrega do título ao sacado.
    /// </summary>
    public class TipoDistribuicaoCredisis : AbstractTipoDistribuicao
    {
        /// <summary>
        /// Builds the Credisis distribution type. Codigo 1 means the bank distributes and 2 means
        /// the issuer does. Load errors reach the caller wrapped twice as "Erro ao carregar
        /// objeto".
        /// </summary>
        public TipoDistribuicaoCredisis(int codigo)
        {
            try
            {
                CarregarTipoDistribuicao(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        /// <summary>
        /// Método para carregar o tipo de distribuicao.
        /// </summary>
        /// <param name="idCodigo"></param>
        private void CarregarTipoDistribuicao(int idCodigo)
        {
            try
            {
                // Out-of-range values cast without error and fall through to the default branch.
                var enumTipoDistribuicaoCredisis = (EnumTipoDistribuicaoCredisis)idCodigo;
                switch (enumTipoDistribuicaoCredisis)
                {
                    case EnumTipoDistribuicaoCredisis.BancoDistribui:
                        // Codigo is written as a literal rather than taken from the enum value, so
                        // the number exposed can differ from idCodigo.
                        Codigo = 1;
                        Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoCredisis.BancoDistribui);
                        break;
                    case EnumTipoDistribuicaoCredisis.CedenteDistribui:
                        Codigo = 2;
                        Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoCredisis.CedenteDistribui);
                        break;
                    // Unknown codes default to the issuer distributing, Codigo 2, with a fixed
                    // text instead of the enum description.
                    default:
                        Codigo = 2;
                        Descricao = "Cedente distribui";
                        break;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
    }

    /// <summary>
    /// Classe que encapsula o tipo de distribuicao do boleto.
    /// O tipo de distribuição existe em decorrência da pessoa que fica encarregada da emissão e distribuição dos boletos. No primeiro 
    /// caso, o banco é quem se encarrega do envio dos boletos para a residencia do sacado, deixando menos responsabilidade para o 
    /// sua própria empresa. Já no segundo caso é por conta da pessoa jurídica, a emissão e entrega do título ao sacado.
    /// </summary>
    public class TipoDistribuicaoDaycoval : AbstractTipoDistribuicao
    {
        /// <summary>
        /// Builds the Daycoval distribution type. It uses the same scheme, 1 for the bank and 2 for
        /// the issuer, and load errors are wrapped twice in the same way.
        /// </summary>
        public TipoDistribuicaoDaycoval(int codigo)
        {
            try
            {
                CarregarTipoDistribuicao(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        /// <summary>
        /// Método para carregar o tipo de distribuicao.
        /// </summary>
        /// <param name="idCodigo"></param>
        private void CarregarTipoDistribuicao(int idCodigo)
        {
            try
            {
                var enumTipoDistribuicaoDaycoval = (EnumTipoDistribuicaoDaycoval)idCodigo;
                switch (enumTipoDistribuicaoDaycoval)
                {
                    case EnumTipoDistribuicaoDaycoval.BancoDistribui:
                        Codigo = 1;
                        Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoDaycoval.BancoDistribui);
                        break;
                    case EnumTipoDistribuicaoDaycoval.CedenteDistribui:
                        Codigo = 2;
                        Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoDaycoval.CedenteDistribui);
                        break;
                    // Any code not matched above, including 0, yields Codigo 2.
                    default:
                        Codigo = 2;
                        Descricao = "Cedente distribui";
                        break;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
    }

    /// <summary>
    /// Classe que encapsula o tipo de distribuicao do boleto.
    /// O tipo de distribuição existe em decorrência da pessoa que fica encarregada da emissão e distribuição dos boletos. No primeiro 
    /// caso, o banco é quem se encarrega do envio dos boletos para a residencia do sacado, deixando menos responsabilidade para o 
    /// sua própria empresa. Já no segundo caso é por conta da pessoa jurídica, a emissão e entrega do título ao sacado.
    /// </summary>
    public class TipoDistribuicaoSafra : AbstractTipoDistribuicao
    {
        /// <summary>
        /// Builds the Safra distribution type. The members are named BancoDistribuiBoleto and
        /// ClienteDistribuiBoleto, but they keep the 1/2 scheme.
        /// </summary>
        public TipoDistribuicaoSafra(int codigo)
        {
            try
            {
                CarregarTipoDistribuicao(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        /// <summary>
        /// Método para carregar o tipo de distribuicao.
        /// </summary>
        /// <param name="idCodigo"></param>
        private void CarregarTipoDistribuicao(int idCodigo)
        {
            try
            {
                var enumTipoDistribuicaoSafra = (EnumTipoDistribuicaoSafra)idCodigo;
                switch (enumTipoDistribuicaoSafra)
                {
                    case EnumTipoDistribuicaoSafra.BancoDistribuiBoleto:
                        Codigo = 1;
                        Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoSafra.BancoDistribuiBoleto);
                        break;
                    case EnumTipoDistribuicaoSafra.ClienteDistribuiBoleto:
                        Codigo = 2;
                        Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoSafra.ClienteDistribuiBoleto);
                        break;
                    // Unmatched codes default to the client distributing, Codigo 2.
                    default:
                        Codigo = 2;
                        Descricao = "Cliente distribui boleto";
                        break;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
    }

    /// <summary>
    /// Classe que encapsula o tipo de distribuicao do boleto.
    /// O tipo de distribuição existe em decorrência da pessoa que fica encarregada da emissão e distribuição dos boletos. No primeiro 
    /// caso, o banco é quem se encarrega do envio dos boletos para a residencia do sacado, deixando menos responsabilidade para o 
    /// sua própria empresa. Já no segundo caso é por conta da pessoa jurídica, a emissão e entrega do título ao sacado.
    /// </summary>
    public class TipoDistribuicaoBtg : AbstractTipoDistribuicao
    {
        /// <summary>
        /// Builds the BTG distribution type. Here the issuer side is named beneficiary, with Codigo
        /// 2.
        /// </summary>
        public TipoDistribuicaoBtg(int codigo)
        {
            try
            {
                CarregarTipoDistribuicao(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        /// <summary>
        /// Método para carregar o tipo de distribuicao.
        /// </summary>
        /// <param name="idCodigo"></param>
        private void CarregarTipoDistribuicao(int idCodigo)
        {
            try
            {
                var enumTipoDistribuicaoBtg = (EnumTipoDistribuicaoBtg)idCodigo;
                switch (enumTipoDistribuicaoBtg)
                {
                    case EnumTipoDistribuicaoBtg.BancoDistribui:
                        Codigo = 1;
                        Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoBtg.BancoDistribui);
                        break;
                    case EnumTipoDistribuicaoBtg.BeneficiarioDistribui:
                        Codigo = 2;
                        Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoBtg.BeneficiarioDistribui);
                        break;
                    // Unmatched codes default to Codigo 2 with a fixed literal description.
                    default:
                        Codigo = 2;
                        Descricao = "Beneficiário distribui";
                        break;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
    }

    /// <summary>
    /// Classe que encapsula o tipo de distribuicao do boleto.
    /// O tipo de distribuição existe em decorrência da pessoa que fica encarregada da emissão e distribuição dos boletos. No primeiro 
    /// caso, o banco é quem se encarrega do envio dos boletos para a residencia do sacado, deixando menos responsabilidade para o 
    /// sua própria empresa. Já no segundo caso é por conta da pessoa jurídica, a emissão e entrega do título ao sacado.
    /// </summary>
    public class TipoDistribuicaoSicoob : AbstractTipoDistribuicao
    {
        /// <summary>
        /// Builds the Sicoob distribution type. Codigo 1 means Sicoob itself distributes and 2
        /// means the beneficiary does.
        /// </summary>
        public TipoDistribuicaoSicoob(int codigo)
        {
            try
            {
                CarregarTipoDistribuicao(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        /// <summary>
        /// Método para carregar o tipo de distribuicao.
        /// </summary>
        /// <param name="idCodigo"></param>
        private void CarregarTipoDistribuicao(int idCodigo)
        {
            try
            {
                var enumTipoDistribuicaoSicoob = (EnumTipoDistribuicaoSicoob)idCodigo;
                switch (enumTipoDistribuicaoSicoob)
                {
                    case EnumTipoDistribuicaoSicoob.SicoobDistribui:
                        Codigo = 1;
                        Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoSicoob.SicoobDistribui);
                        break;
                    case EnumTipoDistribuicaoSicoob.BeneficiarioDistribui:
                        Codigo = 2;
                        Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoSicoob.BeneficiarioDistribui);
                        break;
                    // Unmatched codes default to the beneficiary distributing, Codigo 2.
                    default:
                        Codigo = 2;
                        Descricao = "Beneficiário distribui";
                        break;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
    }

    /// <summary>
    /// Classe que encapsula o tipo de distribuicao do boleto.
    /// O tipo de distribuição existe em decorrência da pessoa que fica encarregada da emissão e distribuição dos boletos. No primeiro 
    /// caso, o banco é quem se encarrega do envio dos boletos para a residencia do sacado, deixando menos responsabilidade para o 
    /// sua própria empresa. Já no segundo caso é por conta da pessoa jurídica, a emissão e entrega do título ao sacado.
    /// </summary>
    public class TipoDistribuicaoAilos : AbstractTipoDistribuicao
    {
        /// <summary>
        /// Builds the Ailos distribution type. Codigo 1 means the cooperative distributes and 2
        /// means the member does.
        /// </summary>
        public TipoDistribuicaoAilos(int codigo)
        {
            try
            {
                CarregarTipoDistribuicao(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        /// <summary>
        /// Método para carregar o tipo de distribuicao.
        /// </summary>
        /// <param name="idCodigo"></param>
        private void CarregarTipoDistribuicao(int idCodigo)
        {
            try
            {
                var enumTipoDistribuicaoAilos = (EnumTipoDistribuicaoAilos)idCodigo;
                switch (enumTipoDistribuicaoAilos)
                {
                    case EnumTipoDistribuicaoAilos.CooperativaDistribui:
                        Codigo = 1;
                        Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoAilos.CooperativaDistribui);
                        break;
                    case EnumTipoDistribuicaoAilos.CooperadoDistribui:
                        Codigo = 2;
                        Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoAilos.CooperadoDistribui);
                        break;
                    // Unmatched codes default to the member distributing, Codigo 2, with a fixed
                    // literal description.
                    default:
                        Codigo = 2;
                        Descricao = "Cooperado Distribui";
                        break;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
    }

    /// <summary>
    /// Classe que encapsula o tipo de distribuicao do boleto.
    /// O tipo de distribuição existe em decorrência da pessoa que fica encarregada da emissão e distribuição dos boletos. No primeiro 
    /// caso, o banco é quem se encarrega do envio dos boletos para a residencia do sacado, deixando menos responsabilidade para o 
    /// sua própria empresa. Já no segundo caso é por conta da pessoa jurídica, a emissão e entrega do título ao sacado.
    /// </summary>
    public class TipoDistribuicaoSicredi : AbstractTipoDistribuicao
    {
        /// <summary>
        /// Builds the Sicredi distribution type. Codigo 1 means Sicredi distributes and 2 means the
        /// issuer does.
        /// </summary>
        public TipoDistribuicaoSicredi(int codigo)
        {
            try
            {
                CarregarTipoDistribuicao(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        /// <summary>
        /// Método para carregar o tipo de distribuicao.
        /// </summary>
        /// <param name="idCodigo"></param>
        private void CarregarTipoDistribuicao(int idCodigo)
        {
            try
            {
                var enumTipoDistribuicaoSicredi = (EnumTipoDistribuicaoSicredi)idCodigo;
                switch (enumTipoDistribuicaoSicredi)
                {
                    case EnumTipoDistribuicaoSicredi.SicrediDistribui:
                        Codigo = 1;
                        Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoSicredi.SicrediDistribui);
                        break;
                    case EnumTipoDistribuicaoSicredi.CedenteDistribui:
                        Codigo = 2;
                        Descricao = Utils.RetornarDescricao(EnumTipoDistribuicaoSicredi.CedenteDistribui);
                        break;
                    // Unmatched codes default to Codigo 2.
                    default:
                        Codigo = 2;
                        Descricao = "Cedente distribui";
                        break;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
    }
}

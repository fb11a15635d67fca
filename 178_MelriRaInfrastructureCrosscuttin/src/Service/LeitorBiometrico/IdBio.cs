/*
 * Drives a fingerprint reader through the ControliD CIDBio API. Every public operation opens a
 * device session with Iniciar, makes its device call, and closes the session with Finalizar in a
 * finally block. Most device calls are preceded by a 100 ms pause. Each returned RetCode goes
 * through TratarRetorno, which turns failure codes into exceptions carrying Portuguese messages.
 * Instances come only from Criar, because the constructor is private.
 */
using ControliD;
using MelriRa.Infrastructure.Crosscutting.Service;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Service.LeitorBiometrico
{
    public class IdBio : LeitorBiometrico
    {
        /// <summary>
        /// This instance is used for template and capture calls, while Init and Terminate are
        /// called statically on CIDBio.
        /// </summary>
        private readonly CIDBio _idbio;

        private IdBio()
        {
            _idbio = new CIDBio();
        }

        /// <summary>
        /// Sole way to get an instance, and each call creates its own CIDBio.
        /// </summary>
        public static IdBio Criar()
        {
            return new IdBio();
        }

        /// <summary>
        /// If the operation throws, Finalizar still runs; if Finalizar then throws too, its
        /// exception replaces the operation's one.
        /// </summary>
        public string ObterTemplate(long id)
        {
            try
            {
                Iniciar();
                return ObterTemplatePorId(id);
            }
            finally
            {
                Finalizar();
            }
        }

        /// <summary>
        /// Writes a template string to the reader under the given id within its own session.
        /// </summary>
        public void CadastrarTemplate(long id, string template)
        {
            try
            {
                Iniciar();
                TratarRetorno(_idbio.SaveTemplate(id, template));
            }
            finally
            {
                Finalizar();
            }
        }

        public void Cadastrar(long id)
        {
            try
            {
                Iniciar();
                CadastrarId(id);
            }
            finally
            {
                Finalizar();
            }
        }

        public long Identificar()
        {
            try
            {
                Iniciar();
                return IdentificarId();
            }
            finally
            {
                Finalizar();
            }
        }

        /// <summary>
        /// This overload removes all templates, while the overload below removes one id.
        /// </summary>
        public void Deletar()
        {
            try
            {
                Iniciar();
                DeletarIds();
            }
            finally
            {
                Finalizar();
            }
        }

        public void Deletar(long id)
        {
            try
            {
                Iniciar();
                DeletarId(id);
            }
            finally
            {
                Finalizar();
            }
        }

        public ImpressaoDigital ObterImagem()
        {
            try
            {
                Iniciar();
                CapturarImagem(out byte[] imagem, out uint largura, out uint altura);
                return new ImpressaoDigital(imagem, largura, altura);
            }
            finally
            {
                Finalizar();
            }
        }

        /// <summary>
        /// The id array from GetTemplateIDs is returned directly as the enumerable.
        /// </summary>
        public IEnumerable<long> ObterListaIdCadastrado()
        {
            try
            {
                Iniciar();
                return ObterIds();
            }
            finally
            {
                Finalizar();
            }
        }

        /// <summary>
        /// Each private helper assumes its public caller has already opened a session with Iniciar.
        /// </summary>
        private void CadastrarId(long id)
        {
            System.Threading.Thread.Sleep(100);
            TratarRetorno(_idbio.CaptureAndEnroll(id));
        }

        private string ObterTemplatePorId(long id)
        {
            System.Threading.Thread.Sleep(100);
            TratarRetorno(_idbio.GetTemplate(id, out string template));
            return template;
        }

        private void CapturarImagem(out byte[] imagem, out uint largura, out uint altura)
        {
            System.Threading.Thread.Sleep(100);
            TratarRetorno(_idbio.CaptureImage(out imagem, out largura, out altura));
        }

        private long IdentificarId()
        {
            System.Threading.Thread.Sleep(100);
            // The score and sample count are read but discarded, and only the matched id is
            // returned.
            var retorno = _idbio.CaptureAndIdentify(out long id, out int score, out int numEnrolledSamples);
            // A missing reader yields 0 instead of an exception, so callers cannot tell it apart
            // from an id of 0; every other failure code throws.
            if (retorno == RetCode.RetDeviceNotFound)
                return 0;

            TratarRetorno(retorno);
            return id;
        }

        private void DeletarIds()
        {
            System.Threading.Thread.Sleep(100);
            TratarRetorno(_idbio.DeleteAllTemplates());
        }

        private void DeletarId(long id)
        {
            System.Threading.Thread.Sleep(100);
            TratarRetorno(_idbio.DeleteTemplate(id));
        }

        private IEnumerable<long> ObterIds()
        {
            // Unlike the other device calls, this one has no preceding pause.
            TratarRetorno(_idbio.GetTemplateIDs(out long[] ids));
            return ids;
        }

        private void Iniciar()
        {
            System.Threading.Thread.Sleep(100);
            // A failing Init throws before the operation runs, and Finalizar still runs in the
            // caller's finally block.
            TratarRetorno(CIDBio.Init());
        }

        private void Finalizar()
        {
            System.Threading.Thread.Sleep(100);
            TratarRetorno(CIDBio.Terminate());
        }

        /// <summary>
        /// Unlike Finalizar, this ignores the returned code, so a failed Terminate raises nothing
        /// from here.
        /// </summary>
        public void Terminar()
        {
            System.Threading.Thread.Sleep(100);
            CIDBio.Terminate();
        }

        private void TratarRetorno(RetCode retorno)
        {
            // Every code not less than RetSuccess counts as success and returns quietly; only
            // codes below it throw.
            if (retorno >= RetCode.RetSuccess)
                return;

            throw new Exception(ObterMensagemErro(retorno));
        }

        /// <summary>
        /// Maps known codes to fixed Portuguese texts, including some non-error codes; any other
        /// code falls back to CIDBio.GetErrorMessage.
        /// </summary>
        private string ObterMensagemErro(RetCode codigoErro)
        {
            switch (codigoErro)
            {
                case RetCode.RetNotIdentified:
                    return "Usuário não identificado!";
                case RetCode.RetDeviceVersionLower:
                    return "Versão do firmware é anterior à atual.";
                case RetCode.RetFunctionNotAvailable:
                    return "Função não disponível no leitor biométrico!";
                case RetCode.RetInvalidErrorCode:
                    return "Código de erro inválido.";
                case RetCode.RetInexistentID:
                    return "Não existe template com esse ID.";
                case RetCode.RetFull:
                    return "Leitor biométrico cheio! Espaço no dispositivo esgotado.";
                case RetCode.RetInvalidFirmwareFile:
                    return "Arquivo de Firmware inválido.";
                case RetCode.RetTemplateDoNotMatch:
                    return "Erro ao comparar template.";
                case RetCode.RetMergeFailure:
                    return "Falha no Merge.";
                case RetCode.RetAlreadyEnrolled:
                    return "Template já cadastrado!";
                case RetCode.RetHostCommunicationError:
                    return "Erro de comunicação do host.";
                case RetCode.RetContactFailure:
                    return "Falha de comunicação!";
                case RetCode.RetTimeOut:
                    return "Tempo esgotado!";
                case RetCode.RetCaptureFailure:
                    return "Erro ao obter imagem.";
                case RetCode.RetInvalidParameter:
                    return "Parâmetro inválido.";
                case RetCode.RetNullParameter:
                    return "Parâmetro nulo.";
                case RetCode.RetDeviceNotFound:
                    return "Leitor biométrico não encontrado.";
                case RetCode.RetGeneralError:
                    return "Erro desconhecido.";
                case RetCode.RetSuccess:
                    return "Operação realizada com sucesso!";
                case RetCode.RetAlreadyInit:
                    return "Leitor biométrico já iniciado.";
                case RetCode.RetNoTemplateEnrolled:
                    return "Nenhum template cadastrado.";
                case RetCode.RetSaved:
                    return "Template foi sobrescrito.";
                default:
                    return CIDBio.GetErrorMessage(codigoErro);
            }
        }
    }
}
